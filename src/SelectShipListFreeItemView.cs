/*
 * Shows one idle ship with its level and its per-hour fish and equipment yield at the current
 * level. It sends the ship to the given fishground for a fixed time through a signal.
 */
using TMPro;
using UnityEngine.UI;
using Zenject;

namespace Briletec {
	public class SelectShipListFreeItemView : UIView {
		public Image ShipIcon;

		public TextMeshProUGUI LevelText;

		public TextMeshProUGUI FishPerHourText;
		public TextMeshProUGUI EquipmentPerHourText;

		public Button SendButton;
		public TextMeshProUGUI SendLongText;

		[Inject]
		FishgroundSendShipSignal fishgroundSendShipSignal;

		private ShipVO shipVO;

		private FishgroundVO fishgroundVO;
		
		private void Awake() {
			// The send button always uses the balancing send time.
			SendButton.onClick.AddListener(() => SendShip(BalancingValues.SHIP_SEND_TIME_IN_SECONDS));
		}

		public void SetProperties(ShipVO shipVO, FishgroundVO fishgroundVO) {
			this.shipVO = shipVO;
			this.fishgroundVO = fishgroundVO;

			LevelText.text = L10N.GetTextId("Common_Level", shipVO.Level.CurrentLevel);
			FishPerHourText.text = L10N.GetTextId("Common_PerHour", shipVO.GetUpgradeDefinitionLevel(shipVO.Level.CurrentLevel).FishPerHour);
			EquipmentPerHourText.text = L10N.GetTextId("Common_PerHour", shipVO.GetUpgradeDefinitionLevel(shipVO.Level.CurrentLevel).EquipmentPerHour);

			// Integer division gives whole hours, e.g. 5400 s shows as 1.
			SendLongText.text = L10N.GetTextId("SelectShipPopup_Button_SendPlural", BalancingValues.SHIP_SEND_TIME_IN_SECONDS / 3600);
		}

		private void SendShip(int timeInSeconds) {
			// The ship, fishground and time travel together in the signal, and this view changes
			// nothing itself.
			fishgroundSendShipSignal.Fire(new FishgroundSendShipSignal.Parameter(fishgroundVO, shipVO, timeInSeconds));
		}
	}
}
