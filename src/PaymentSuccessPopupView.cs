/*
 * Shows what a purchase granted. SetProperties resolves a product item, takes name and icon from
 * the product definition when one was given or from the item alone, then writes the amount text.
 */
using TMPro;
using UnityEngine.UI;

namespace Briletec {
	public class PaymentSuccessPopupView : PopupView {
		public Button CloseButton;
		public Button OkButton;
		public Image ContentImage;
		public TextMeshProUGUI AmountText;
		public TextMeshProUGUI PackageNameText;
		
		private PaymentSuccessPopupProperties popupProperties;

		private void Awake() {
			viewName = PopupNameEnum.PaymentSuccessPopup.ToString();
			CloseButton.onClick.AddListener(Close);
			OkButton.onClick.AddListener(Close);
		}

		public override void SetProperties(IPopupProperties properties) {
			popupProperties = (PaymentSuccessPopupProperties)properties;

			// When only a definition was given, the item comes from its payout.
			ProductItem productItem = popupProperties.ProductItem ?? popupProperties.ProductDefinition.Payout.Item;

			if (popupProperties.ProductDefinition != null) {
				PackageNameText.text = stringFactory.GetProductName(popupProperties.ProductDefinition.ProductId);
				// A product-specific icon wins, and without one the item's icon is used.
				ContentImage.sprite = popupProperties.ProductDefinition.MetaData.ProductIcon != null ?
					iconFactory.CreateGenericIcon(popupProperties.ProductDefinition.MetaData.ProductIcon) : iconFactory.CreateItemIcon(productItem);
			} else {
				PackageNameText.text = stringFactory.GetItemName(productItem);
				ContentImage.sprite = iconFactory.CreateItemIcon(productItem);
			}

			// Refill items show the refill label instead of a number, and zero or negative amounts
			// leave the text empty.
			if (productItem.Refill) {
				AmountText.text = L10N.GetTextId("Common_Refill");
			} else {
				if (productItem.Amount > 0) {
					AmountText.text = L10N.FormatNumber(productItem.Amount);
				} else {
					AmountText.text = string.Empty;
				}
			}
		}
	}
}
