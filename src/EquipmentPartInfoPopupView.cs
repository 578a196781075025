/*
 * Shows one equipment part with its collection-card progress, its stats and an upgrade button
 * priced in SC. SetProperties opens the currency overlay, sets the fixed name, icon and stars,
 * subscribes to EquipmentUpdatedSignal, then calls RefreshInfo. DisableView removes that
 * subscription. The upgrade button only fires UpgradeEquipmentCardSignal. The view redraws when an
 * update for the same definition id comes back through the signal.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
  public class EquipmentPartInfoPopupProperties : IPopupProperties
  {
    public readonly EquipmentVO EquipmentVO;

    public EquipmentPartInfoPopupProperties(EquipmentVO equipmentVO)
    {
      EquipmentVO = equipmentVO;
    }
  }

  public class EquipmentPartInfoPopupView : PopupView
  {
    public CollectionCardProgressWidget CollectionCardProgressWidget;
    public TMPro.TextMeshProUGUI NameText;
    public Image RarityStarsImage;
    public Image ItemImage;
    public Button CloseButton;
    public CostLabelButton UpgradeCostLabelButton;
    public EquipmentStatListWidget EquipmentStatListWidget;

    [Inject]
    private EquipmentUpdatedSignal equipmentUpdatedSignal;
    [Inject]
    private UpgradeEquipmentCardSignal upgradeEquipmentCardSignal;

    private EquipmentPartInfoPopupProperties popupProperties;

    void Awake()
    {
      viewName = PopupNameEnum.EquipmentPartInfoPopup.ToString();

      CloseButton.onClick.AddListener(Close);
      UpgradeCostLabelButton.onClick.AddListener(OnUpgradeButton);
    }

    public override void SetProperties(IPopupProperties properties)
    {
      openOverlaySignal.Fire(new OpenOverlaySignal.Parameter(OverlayNameEnum.CurrencyOverlay));
      popupProperties = (EquipmentPartInfoPopupProperties)properties;

      var equipment = popupProperties.EquipmentVO;
      NameText.text = stringFactory.GetItemName(equipment, false);
      ItemImage.sprite = iconFactory.CreateItemIcon(equipment);
      RarityStarsImage.sprite = iconFactory.CreateRarityStarsRound(equipment.Rarity);

      // Paired with the Unlisten call in DisableView.
      equipmentUpdatedSignal.Listen(OnEquipmentUpdated);
      RefreshInfo();
    }

    protected override void DisableView()
    {
      equipmentUpdatedSignal.Unlisten(OnEquipmentUpdated);
    }

    private void OnEquipmentUpdated(EquipmentVO equipmentVO)
    {
      // Matches on the definition id rather than on the object, so a new EquipmentVO instance for
      // the same part still triggers a refresh. Updates for other parts are ignored.
      if (popupProperties.EquipmentVO.Definition.Id == equipmentVO.Definition.Id)
      {
        RefreshInfo();
      }
    }

    /// <summary>
    /// Redraws everything that depends on card progress: the stat list with changes shown, the
    /// progress bar, the upgrade cost and the button state.
    /// </summary>
    private void RefreshInfo()
    {
      var equipment = popupProperties.EquipmentVO;

      EquipmentStatListWidget.SetProperties(equipment, EquipmentStatListWidget.ChangeDisplay.WithChanges, "EquipmentPartInfoPopupStatItem", true);

      CollectionCardProgressWidget.SetProperties(equipment.CollectionCard, 0);

      UpgradeCostLabelButton.SetCost(equipment.CollectionCard.ScCostForNextLevel, CurrencyType.SC, L10N.GetTextId("Common_Upgrade"), null);

      // At max level the cost is still set first and is then replaced by the max-level disabled
      // text. Whether the button can be pressed comes only from CanBeUpgraded.
      if (equipment.CollectionCard.Level.IsMaxLevel)
      {
        UpgradeCostLabelButton.SetDisabledText(L10N.GetTextId("Common_MaxLevel"));
      }

      UpgradeCostLabelButton.SetInteractable(equipment.CollectionCard.CanBeUpgraded);
    }

    private void OnUpgradeButton()
    {
      // Does not redraw here. The view waits for EquipmentUpdatedSignal to refresh.
      upgradeEquipmentCardSignal.Fire(popupProperties.EquipmentVO.CollectionCard);
    }
  }
}
