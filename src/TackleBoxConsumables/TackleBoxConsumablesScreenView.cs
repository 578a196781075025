/*
 * Drives the consumables tab of the tackle box, with one card per bait item and one per booster in
 * the inventory. EnableView builds both lists, subscribes to equipment, booster and back signals,
 * and records the screen opening. DisableView returns every card to the pool, resets the scroll
 * position and unsubscribes. Each list is rebuilt whole on its update signal, and back leads to
 * the tackle box screen.
 */
using Briletec;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace TackleBoxConsumables
{
	public class TackleBoxConsumablesScreenView : ScreenView
    {
		public GameObject ListContainer;
		
		public GameObject BaitList;
		public GameObject BoosterList;
		public Button GetMoreBaitButton;

        [Inject]
        BackButtonSignal backButtonSignal;
        [Inject]
        EquipmentService equipmentService;
        [Inject]
        EquipmentUpdatedSignal equipmentUpdatedSignal;
        [Inject]
        BoosterService boosterService;
        [Inject]
        BoosterUpdatedSignal boosterUpdatedSignal;
		[Inject]
		TrackingService trackingService;
		
        void Awake()
        {
            // viewName is also the name passed to tracking in EnableView.
            viewName = ScreenNameEnum.TackleBoxConsumablesScreen.ToString();

            GetMoreBaitButton.onClick.AddListener(OnGetMoreBaitButton);
		}

        public override void EnableView()
		{
			FillBaitList();
			FillBoosterList();
            boosterUpdatedSignal.Listen(OnBoosterUpdated);
            equipmentUpdatedSignal.Listen(OnEquipmentUpdated);
			
			backButtonSignal.Listen(OnBackButton);
            uiModel.FullscreenDialogHeader = L10N.GetTextId("TackleBoxConsumablesScreen_Header");

			trackingService.TrackOpenScreen(viewName);
		}

        protected override void DisableView()
        {
			ClearBaitList();
			ClearBoosterList();
			// Puts the list back at its starting position so the next visit does not open
			// mid-list.
			ListContainer.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			
            boosterUpdatedSignal.Unlisten(OnBoosterUpdated);
            equipmentUpdatedSignal.Unlisten(OnEquipmentUpdated);
			
			backButtonSignal.Unlisten(OnBackButton);
		}

		void OnEquipmentUpdated(EquipmentVO equipmentVO)
		{
			// Any equipment update rebuilds the whole bait list, whatever item changed.
			FillBaitList();
		}

        void FillBaitList()
		{
			// Returning the old cards first keeps the list from doubling each time it is rebuilt.
			ClearBaitList();
			
			var baitList = equipmentService.GetEquipmentList(EquipmentTypeEnum.BAIT);
            foreach (EquipmentVO equipmentVO in baitList)
            {
                GameObject pooledObject = objectPool.GetPooledObject("ui", "ConsumableCard");
                // Passing false keeps the card's local layout values instead of preserving its
                // world position under the new parent.
                pooledObject.transform.SetParent(BaitList.transform, false);
                ConsumableCardView consumableCardView = pooledObject.GetComponent<ConsumableCardView>();
				consumableCardView.SetProperties(equipmentVO);
            }
		}

		void OnBoosterUpdated(BoosterVO boosterVO)
		{
			FillBoosterList();
		}

		void FillBoosterList()
		{
			ClearBoosterList();
			foreach (BoosterVO boosterVO in boosterService.BoosterInventory.Values)
            {
                GameObject pooledObject = objectPool.GetPooledObject("ui", "BoosterCard");
                pooledObject.transform.SetParent(BoosterList.transform, false);
                BoosterCardView boosterCardView = pooledObject.GetComponent<BoosterCardView>();
				boosterCardView.SetProperties(boosterVO);
            }
		}

		void ClearBoosterList()
        {
            objectPool.ReturnAllPooledClildren(BoosterList);
        }
		
		void ClearBaitList()
        {
            objectPool.ReturnAllPooledClildren(BaitList);
        }
		
		void OnGetMoreBaitButton()
		{
			openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.ShopPopup, new ShopPopupProperties(true, ShopSource.MORE_BAIT)));
		}

        void OnBackButton()
        {
            // While uiModel counts any fullscreen popup as active, back does nothing here.
            if (uiModel.ActiveFullscreenPopups == 0)
            {
                openScreenSignal.Fire(new OpenScreenSignal.Parameter(ScreenNameEnum.TackleBoxScreen, null));
            }
        }
    }
}
