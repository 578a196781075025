/*
 * Shows one booster purchase option. SetProperties stores the product and fills in the amount, the
 * hard-currency cost and the discount badge. The cost button is wired once in Awake and fires the
 * buy signal with whichever product was stored last.
 */
using UnityEngine;
using TMPro;
using Zenject;

namespace Briletec
{
	public class BuyBoosterListItemView : UIView
	{
		public TextMeshProUGUI BuyAmountText;
		public GameObject Badge;
		public TextMeshProUGUI BadgeText;
		public CostLabelButton CostLabelButton;

		[Inject]
		private BuyProductSignal buyProductSignal;

		private ProductDefinition productDefinition;

		private void Awake()
		{
			CostLabelButton.onClick.AddListener(OnBuyButton);
		}

		public void SetProperties(ProductDefinition productDefinition)
		{
			this.productDefinition = productDefinition;

			BuyAmountText.text = L10N.FormatNumber(productDefinition.Payout.Item.Amount);
			CostLabelButton.SetCost(productDefinition.Price.Currency[CurrencyType.HC], CurrencyType.HC, L10N.GetTextId("BuyBoosterPopup_Button_Buy"));
			// The badge is shown only for a positive discount, but its text is set even while it
			// is hidden.
			Badge.gameObject.SetActive(productDefinition.MetaData.Discount > 0);
			BadgeText.text = L10N.GetTextId("Common_PlusPercentValue", productDefinition.MetaData.Discount);
		}

		private void OnBuyButton()
		{
			buyProductSignal.Fire(productDefinition);
		}
	}
}
