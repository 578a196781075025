/*
 * Shows a shop chest before purchase: its cost, icon, name, card count range and one row per
 * rarity that has a guaranteed minimum. BuyShopChestPopupProperties carries the product into
 * SetProperties, which looks up the chest summary by the payout item id. The buy button fires the
 * purchase signal and closes at once, without waiting for a grant result.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Zenject;

namespace Briletec
{
	public class BuyShopChestPopupProperties : IPopupProperties
	{
		public readonly ProductDefinition ProductDefinition;

		public BuyShopChestPopupProperties(ProductDefinition productDefinition)
		{
			ProductDefinition = productDefinition;
		}
	}

	public class BuyShopChestPopupView : PopupView
	{
		public Image BoxImage;
		public TextMeshProUGUI NameText;
		public TextMeshProUGUI ContainsItemsText;
		public Button CloseButton;
		public CostLabelButton BuyCostLabelButton;
		public GameObject ItemList;

		[Inject]
		private GachaBoxService gachaBoxService;

		[Inject]
		private BuyProductSignal buyProductSignal;

		private BuyShopChestPopupProperties popupProperties;

		private void Awake()
		{
			viewName = PopupNameEnum.BuyShopChestPopup.ToString();

			CloseButton.onClick.AddListener(Close);
			BuyCostLabelButton.onClick.AddListener(OnBuyButton);
		}

		public override void SetProperties(IPopupProperties properties)
		{
			popupProperties = (BuyShopChestPopupProperties)properties;

			var productDefinition = popupProperties.ProductDefinition;

			BuyCostLabelButton.SetCost(productDefinition.Price.Currency[CurrencyType.HC], CurrencyType.HC, L10N.GetTextId("Common_Buy"));

			BoxImage.sprite = iconFactory.CreateItemIcon(productDefinition.Payout.Item);
			NameText.text = stringFactory.GetProductName(productDefinition.ProductId);
            
			var gachaBoxSummaryVO = gachaBoxService.GetGachaBoxSummary(productDefinition.Payout.Item.ItemId);
			ContainsItemsText.text = L10N.GetTextId("BuyShopChestPopup_ContainsItems", gachaBoxSummaryVO.MinCards, gachaBoxSummaryVO.MaxCards);

			objectPool.ReturnAllPooledClildren(ItemList);

			// Start at 1 to skip C rarity
			for (int i = 1; i < gachaBoxSummaryVO.MinRarity.Count; i++)
			{
				// The loop index doubles as the rarity: entry i is cast to RarityEnum i, so
				// MinRarity must follow enum order.
				var minRarity = gachaBoxSummaryVO.MinRarity[i];

				// Rarities with a zero minimum get no row. For example, MinRarity [x, 0, 2] yields
				// a single row for rarity 2 with count 2.
				if (minRarity > 0)
				{
					var obj = objectPool.GetPooledObject("ui", "GaranteedContenttListItem");
					obj.transform.SetParent(ItemList.transform, false);

					var view = obj.GetComponent<GaranteedContenttListItemView>();
					view.SetProperties((RarityEnum)i, minRarity);
				}
			}
		}

		protected override void DisableView()
		{
			// Rows go back to the pool on disable as well as before each rebuild.
			objectPool.ReturnAllPooledClildren(ItemList);
		}

		private void OnBuyButton()
		{
			buyProductSignal.Fire(popupProperties.ProductDefinition);
			Close();
		}
	}
}
