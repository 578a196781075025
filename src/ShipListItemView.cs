/*
 * List row for one ship. Locked ships show how many more fishgrounds must be unlocked; unlocked
 * ships show their level, per-hour output and an upgrade button. SetProperties subscribes to the
 * ship's ValuesUpdated event and DisableView unsubscribes, so the row redraws whenever the ship
 * changes. Pressing upgrade fires the upgrade signal with the ship. The button can be pressed only
 * when the ship can be upgraded and the player meets its minimum level.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class ShipListItemView : UIView
    {
        [Inject] UpgradeShipSignal upgradeShipSignal;
        [Inject] SpotService spotService;
        [Inject] PlayerService playerService;

        public GameObject LayerLocked;
        public TextMeshProUGUI UnlockText;
        public GameObject LayerUnlocked;
        public Image ShipIcon;
        public TextMeshProUGUI LevelText;
        public TextMeshProUGUI FishPerHourText;
        public TextMeshProUGUI EquipmentPerHourText;
        public CostLabelButton UpgradeCostLabelButton;

        ShipVO shipVO;

        void Awake()
        {
            UpgradeCostLabelButton.onClick.AddListener(OnUpgradeButton);
        }

        public void SetProperties(ShipVO shipVO)
        {
            this.shipVO = shipVO;
            shipVO.ValuesUpdated += OnShipUpdated;

            FillItem();
        }

        protected override void DisableView()
        {
            shipVO.ValuesUpdated -= OnShipUpdated;
        }

        void OnShipUpdated(ShipVO shipVO)
        {
            FillItem();
        }

        void FillItem()
        {
            // The two layers are always set to opposite states.
            LayerLocked.SetActive(shipVO.IsLocked());
            LayerUnlocked.SetActive(!shipVO.IsLocked());

            if (shipVO.IsLocked())
            {
                // Example: 5 fishgrounds needed with 3 unlocked puts 2 into the unlock text.
                UnlockText.text = L10N.GetTextId("ShipyardScreen_UnlockText", shipVO.FishgroundsNeededForUnlock - spotService.UnlockedFishgrounds);
            }
            else
            {
                LevelText.text = L10N.GetTextId("Common_Level", shipVO.Level.CurrentLevel);

                // Both the ship's flag and the player level gate the upgrade. For example,
                // MinPlayerLevel 10 with player level 9 blocks it even when CanBeUpgraded is true.
                bool canUpgrade = shipVO.CanBeUpgraded && shipVO.MinPlayerLevel <= playerService.PlayerLevel;

                if (canUpgrade == true)
                {
                    UpgradeCostLabelButton.SetCost(shipVO.ScCostForUpgrade, CurrencyType.SC, L10N.GetTextId("Common_Upgrade"));
                    // Appends the next level's value in green after the current value in white,
                    // using TextMeshPro rich-text color tags.
                    FishPerHourText.text = "<color=\"white\">" + L10N.GetTextId("ShipStat_FishPerHour", shipVO.FishPerHour) + "<color=\"green\"> +" + L10N.GetTextId("Common_PerHour", shipVO.GetUpgradeDefinitionLevel(shipVO.Level.NextLevel).FishPerHour);
                    EquipmentPerHourText.text = "<color=\"white\">" + L10N.GetTextId("ShipStat_EquipmentPerHour", shipVO.EquipmentPerHour) + "<color=\"green\"> +" + L10N.GetTextId("Common_PerHour", shipVO.GetUpgradeDefinitionLevel(shipVO.Level.NextLevel).EquipmentPerHour);
                }
                else
                {
                    // Shows the max-level text when the level is at its maximum, and any other
                    // block shows the required player level.
                    UpgradeCostLabelButton.SetDisabledText(shipVO.Level.IsMaxLevel ? L10N.GetTextId("Common_MaxLevel") : L10N.GetTextId("ShipyardScreen_CantUpgrade", shipVO.MinPlayerLevel));
                    FishPerHourText.text = "<color=\"white\">" + L10N.GetTextId("ShipStat_FishPerHour", shipVO.FishPerHour);
                    EquipmentPerHourText.text = "<color=\"white\">" + L10N.GetTextId("ShipStat_EquipmentPerHour", shipVO.EquipmentPerHour);
                }

                UpgradeCostLabelButton.SetInteractable(canUpgrade);
            }
        }

        void OnUpgradeButton()
        {
            upgradeShipSignal.Fire(shipVO);
        }
    }
}
