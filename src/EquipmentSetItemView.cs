/*
 * Shows the equipment set for one environment category. It displays either a locked layer with its
 * text, or an unlocked layer with illustration, name, stat list, and rod, reel and line buttons
 * with notification badges. Awake wires the buttons once, and SetProperties binds a set,
 * subscribes to equipment updates and draws. RefreshView recomputes only the stats and which layer
 * is shown, so equipment updates redraw those parts while the view is active. DisableView drops
 * the subscription.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
	public class EquipmentSetItemView : UIView
	{
		public GameObject LayerLocked;
        public TextMeshProUGUI LockedText;
		
		public GameObject LayerUnlocked;
		public Image FlavorImage;
		public TextMeshProUGUI NameText;
		public IconButton RodButton;
		public IconButton ReelButton;
		public IconButton LineButton;
		public Button ConsumablesButton;
		public EquipmentNotificationBadgeWidget RodNotification;
		public EquipmentNotificationBadgeWidget ReelNotification;
		public EquipmentNotificationBadgeWidget LineNotification;
		public EquipmentStatListWidget StatListWidget;

        [Inject]
        EquipmentUpdatedSignal equipmentUpdatedSignal;
		
		public EquipmentSetVO EquipmentSetVO { get; private set; }

        void Awake()
        {
            // Each lambda passes its own equipment type, so the three buttons share one popup
            // method and differ only in the type they pass.
            RodButton.onClick.AddListener(() => { OpenDetailsPopup(EquipmentTypeEnum.ROD); });
            ReelButton.onClick.AddListener(() => { OpenDetailsPopup(EquipmentTypeEnum.REEL); });
            LineButton.onClick.AddListener(() => { OpenDetailsPopup(EquipmentTypeEnum.LINE); });

            ConsumablesButton.onClick.AddListener(OnConsumablesButton);
        }

        /// <summary>
        /// Leaves this screen for the consumables screen instead of opening a popup.
        /// </summary>
        void OnConsumablesButton()
        {
            openScreenSignal.Fire(new OpenScreenSignal.Parameter(ScreenNameEnum.TackleBoxConsumablesScreen, null));
        }

        public void SetProperties(EquipmentSetVO equipmentSetVO)
        {
			EquipmentSetVO = equipmentSetVO;
			// Art and text keys are built by appending the category to a fixed prefix, so each
			// category has to have a matching sprite and text entry.
			FlavorImage.sprite = iconFactory.CreateGenericIcon("Illustration_TackleboxBackground_" + equipmentSetVO.EnvironmentCategory);
			NameText.text = stringFactory.GetEquipmentSetName(equipmentSetVO.EnvironmentCategory);
            LockedText.text = L10N.GetTextId("EquipmentSetListItem_LockedText_" + equipmentSetVO.EnvironmentCategory);
			
			RodNotification.ChangeProperties(EquipmentTypeEnum.ROD, equipmentSetVO.EnvironmentCategory);
			ReelNotification.ChangeProperties(EquipmentTypeEnum.REEL, equipmentSetVO.EnvironmentCategory);
            LineNotification.ChangeProperties(EquipmentTypeEnum.LINE, equipmentSetVO.EnvironmentCategory);
            
            // For a category that prints as TROPICAL, the rod button object becomes
            // TackleBoxScreenView_TROPICAL_RodButton; the names follow whichever set was bound
            // last.
            RodButton.name = "TackleBoxScreenView_" + equipmentSetVO.EnvironmentCategory + "_RodButton";
            ReelButton.name = "TackleBoxScreenView_" + equipmentSetVO.EnvironmentCategory + "_ReelButton";
            LineButton.name = "TackleBoxScreenView_" + equipmentSetVO.EnvironmentCategory + "_LineButton";
            
            RodButton.Icon = iconFactory.CreateEnvironmentEquipmentIcon(equipmentSetVO.EnvironmentCategory, EquipmentTypeEnum.ROD);
            ReelButton.Icon = iconFactory.CreateEnvironmentEquipmentIcon(equipmentSetVO.EnvironmentCategory, EquipmentTypeEnum.REEL);
            LineButton.Icon = iconFactory.CreateEnvironmentEquipmentIcon(equipmentSetVO.EnvironmentCategory, EquipmentTypeEnum.LINE);
			
            // Called again on every SetProperties; the previous registration is removed first,
            // so the handler stays registered once.
            equipmentUpdatedSignal.Unlisten(OnEquipmentUpdated);
            equipmentUpdatedSignal.Listen(OnEquipmentUpdated);
			RefreshView();
        }

        protected override void DisableView()
        {
            equipmentUpdatedSignal.Unlisten(OnEquipmentUpdated);
        }

        void OnEquipmentUpdated(EquipmentVO equipmentVO)
        {
            // Updates arriving while this object or a parent is inactive are dropped; the next
            // SetProperties redraws anyway.
            if (gameObject.activeInHierarchy)
            {
                RefreshView();
            }
        }

        /// <summary>
        /// Needs EquipmentSetVO from SetProperties. IsUnlocked decides the layers, and exactly one
        /// of the two is active afterwards.
        /// </summary>
        public void RefreshView()
        {
            StatListWidget.SetProperties(EquipmentSetVO.GetEquipmentSetStats(), "TackleBoxScreenStatItem", false);
            
            LayerLocked.SetActive(!EquipmentSetVO.IsUnlocked);
            LayerUnlocked.SetActive(EquipmentSetVO.IsUnlocked);
        }

        void OpenDetailsPopup(EquipmentTypeEnum equipmentTypeEnum)
        {
            openPopupSignal.Fire(
                new OpenPopupSignal.Parameter(PopupNameEnum.EquipmentTypeInfoPopup, 
                    new EquipmentTypeInfoPopupProperties(equipmentTypeEnum, EquipmentSetVO.EnvironmentCategory)));
        }
	}
}
