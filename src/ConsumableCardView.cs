/*
 * Shows one consumable equipment item as a tappable card. SetProperties stores the EquipmentVO and
 * fills the icon widget, name and amount text. A click plays the generic UI sound and opens the
 * consumables info popup for that same item.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Briletec
{
	public class ConsumableCardView : UIView, IPointerClickHandler
	{
		public ItemIconWidget ItemIconWidget;
		public TextMeshProUGUI NameText;
		public TextMeshProUGUI AmountText;

		EquipmentVO equipmentVO;

		public void SetProperties(EquipmentVO equipmentVO)
		{
			this.equipmentVO = equipmentVO;
			ItemIconWidget.SetItem(equipmentVO, true);
			
			NameText.text = stringFactory.GetItemName(equipmentVO, true);
			AmountText.text = stringFactory.GetEquipmentAmountString(equipmentVO, true);
		}

        public void OnPointerClick(PointerEventData eventData)
		{
			soundService.PlaySfx(SoundId.UI_Generic);
			openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.ConsumablesInfoPopup, new ConsumablesInfoPopupPropoerties(equipmentVO)));
		}
	}
}
