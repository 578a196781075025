/*
 * Tells the player a currency ran out, with its icon and a title keyed by the currency, and offers
 * a button that closes this popup and opens the shop for that currency.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Zenject;

namespace Briletec
{
	public class OutOfCurrencyPopupView : PopupView
	{	
		private OutOfCurrencyPopupProperties popupProperties;

		public TextMeshProUGUI TitleText;
		public Button CloseButton;
		public Button GoToShopButton;
		public Image CurrencyIcon;

		private void Awake()
		{
		    viewName = PopupNameEnum.OutOfCurrencyPopup.ToString();
			CloseButton.onClick.AddListener(Close);
			GoToShopButton.onClick.AddListener(OnGoToShopButton);
		}

		public override void SetProperties(IPopupProperties properties)
		{
		    popupProperties = (OutOfCurrencyPopupProperties) properties;

		    CurrencyIcon.sprite = iconFactory.CreateCurrencyIcon(popupProperties.MissingCurrencyType);
		    // The key ends in the enum name, so HC gives OutOfCurrencyPopup_Title_HC.
		    TitleText.text = L10N.GetTextId("OutOfCurrencyPopup_Title_" + popupProperties.MissingCurrencyType);
		}

		private void OnGoToShopButton()
		{
		    Close();

            // HC and SC open the shop with their own source; any other currency opens it with no
            // target.
            switch (popupProperties.MissingCurrencyType)
            {
                case CurrencyType.HC:
                    openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.ShopPopup, new ShopPopupProperties(true, ShopSource.OUT_OF_HC)));
                    break;
                case CurrencyType.SC:
                    openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.ShopPopup, new ShopPopupProperties(true, ShopSource.OUT_OF_SC)));
                    break;
                default:
                    openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.ShopPopup, new ShopPopupProperties(true, ShopSource.NO_TARGET)));
                    break;
            }
		}
	}
}
