/*
 * Lists free ships, which can be sent to the popup's fishground, and busy ships, using pooled row
 * objects. SetProperties starts listening for fishground updates and fills both lists, and
 * DisableView stops listening and returns the rows. An update for this popup's own fishground
 * closes the popup, and any other update rebuilds the lists.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec {
	public class SelectShipPopupView : PopupView {
		public Button CloseButton;

		public GameObject ShipList;
		public GameObject FreeShipList;
		public GameObject BusyShipList;

		[Inject]
		ShipService shipService;

		[Inject]
		FishgroundUpdatedSignal fishgroundUpdatedSignal;

		private SelectShipPopupProperties popupProperties;

		public SelectShipPopupView() {
			viewName = PopupNameEnum.SelectShipPopup.ToString();
		}

		private void Awake() {
			CloseButton.onClick.AddListener(OnExitButton);
		}

		public override void SetProperties(IPopupProperties properties) {
			fishgroundUpdatedSignal.Listen(OnFishgroundUpdated);

			popupProperties = (SelectShipPopupProperties)properties;

			FillList();
		}

		protected override void DisableView() {
			fishgroundUpdatedSignal.Unlisten(OnFishgroundUpdated);

			ClearLists();
		}

		private void FillList() {
			ClearLists();

			// Moves the list container back to its origin after each rebuild.
			ShipList.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;

			var freeShipVOs = shipService.GetFreeShips();

			foreach (var shipVo in freeShipVOs) {
				GameObject listItem = objectPool.GetPooledObject("ui", "SelectShipListFreeItem");
				listItem.transform.SetParent(FreeShipList.transform, false);
				// Rows are named by ship id so each free row can be told apart.
				listItem.name = "SelectShipListFreeItem_" + shipVo.Id;
				
				SelectShipListFreeItemView listItemView = listItem.GetComponent<SelectShipListFreeItemView>();
				// Every free row targets the same fishground from the properties.
				listItemView.SetProperties(shipVo, popupProperties.FishgroundVO);
			}

			var busyShipVOs = shipService.GetBusyShips();
			foreach (var shipVo in busyShipVOs) {
				GameObject listItem = objectPool.GetPooledObject("ui", "SelectShipListBusyItem");
				listItem.transform.SetParent(BusyShipList.transform, false);

				SelectShipListBusyItemView listItemView = listItem.GetComponent<SelectShipListBusyItemView>();
				listItemView.SetProperties(shipVo);
			}
		}

		private void ClearLists() {
			objectPool.ReturnAllPooledClildren(FreeShipList);
			objectPool.ReturnAllPooledClildren(BusyShipList);
		}

		private void OnFishgroundUpdated(FishgroundVO fishgroundVO) {

			// Both the spot id and the fishground id must match, so equal ids on different spots
			// don't close the popup.
			if (fishgroundVO.ParentSpotId == popupProperties.FishgroundVO.ParentSpotId && fishgroundVO.Id == popupProperties.FishgroundVO.Id) {
				Close();
			} else {
				// Rebuilds from scratch, since FillList clears the old rows first.
				FillList();
			}
		}

		private void OnExitButton() {
			Close();
		}
	}
}
