/*
 * Shows one booster from the player's inventory as a tappable card. SetProperties fills the rarity
 * frame, icon, name and amount text from a BoosterVO. A click plays the generic UI sound and asks
 * for the buy-booster popup for that booster's type.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Briletec
{
	public class BoosterCardView : UIView, IPointerClickHandler
	{
		public Image ContentBackground;
		public Image ContentImage;
		public TextMeshProUGUI NameText;
		public TextMeshProUGUI AmountText;

		BoosterVO boosterVO;

		public void SetProperties(BoosterVO boosterVO)
		{
			this.boosterVO = boosterVO;
            ContentBackground.sprite = iconFactory.CreateRarityContainer(boosterVO.Rarity);
			ContentImage.sprite = iconFactory.CreateItemIcon(boosterVO);
			
			NameText.text = stringFactory.GetItemName(boosterVO, false);
            // The amount is number-formatted before it is passed into the Common_Amount text.
            AmountText.text = L10N.GetTextId("Common_Amount", L10N.FormatNumber(boosterVO.Amount));
		}

        public void OnPointerClick(PointerEventData eventData)
		{
			soundService.PlaySfx(SoundId.UI_Generic);
			openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.BuyBoosterPopup, new BuyBoosterPopupProperties(boosterVO.BoosterType)));
		}
	}
}
