/*
 * Shows a currency pack before purchase: the first price entry on the cost button, the payout
 * item's icon, the product name, and the payout amount as the description. The buy button fires
 * the purchase signal for the stored product and closes right away.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq;
using Zenject;

namespace Briletec
{
	public class BuyShopCurrencyPopupProperties : IPopupProperties
	{
		public readonly ProductDefinition ProductDefinition;

		public BuyShopCurrencyPopupProperties(ProductDefinition productDefinition)
		{
			ProductDefinition = productDefinition;
		}
	}

	public class BuyShopCurrencyPopupView : PopupView
	{
		public Image ContentImage;
		public TextMeshProUGUI NameText;
		public TextMeshProUGUI DesctriptionText;
		public Button CloseButton;
		public CostLabelButton BuyCostLabelButton;

		[Inject]
		private BuyProductSignal buyProductSignal;

		private BuyShopCurrencyPopupProperties popupProperties;

		private void Awake()
		{
			viewName = PopupNameEnum.BuyShopCurrencyPopup.ToString();

			CloseButton.onClick.AddListener(Close);
			BuyCostLabelButton.onClick.AddListener(OnBuyButton);
		}

		public override void SetProperties(IPopupProperties properties)
		{
			popupProperties = (BuyShopCurrencyPopupProperties)properties;

			var productDefinition = popupProperties.ProductDefinition;
			// Only the first currency entry is shown; if a price holds several currencies, the
			// rest never reach the button.
			var cost = productDefinition.Price.Currency.FirstOrDefault();
			BuyCostLabelButton.SetCost(cost.Value, cost.Key, L10N.GetTextId("Common_Buy"));

			ContentImage.sprite = iconFactory.CreateItemIcon(productDefinition.Payout.Item);
			NameText.text = stringFactory.GetProductName(productDefinition.ProductId);
			// The description field shows the formatted payout amount, not prose.
			DesctriptionText.text = L10N.FormatNumber(productDefinition.Payout.Item.Amount);
		}

		private void OnBuyButton()
		{
			buyProductSignal.Fire(popupProperties.ProductDefinition);
			Close();
		}
	}
}
