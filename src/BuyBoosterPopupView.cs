/*
 * Fills the booster purchase popup for one booster type and closes it after a successful booster
 * purchase. SetProperties opens the currency overlay, subscribes to product grants, and shows the
 * booster's art, name, description and owned count. It then rebuilds the list with one pooled item
 * view per product tier. A successful booster grant plays the purchase sound and closes the popup,
 * and DisableView drops the grant subscription. Close also fires the pause signal with false.
 */
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using Zenject;

namespace Briletec
{
	public class BuyBoosterPopupView : PopupView
	{
		public Button CloseButton;
		public Image BoosterImage;
		public TextMeshProUGUI TitleText;
		public TextMeshProUGUI BoosterDescriptionText;
		public TextMeshProUGUI InventoryAmountText;

		public GameObject BuyButtonList;

		[Inject]
		private BoosterService boosterService;

		[Inject]
		private ProductService productService;

		[Inject]
		private ProductGrantedSignal productGrantedSignal;

		[Inject]
		private PauseCatchFightSignal pauseCatchFightSignal;

		private BuyBoosterPopupProperties popupProperties;

		private void Awake()
		{
			viewName = PopupNameEnum.BuyBoosterPopup.ToString();

			CloseButton.onClick.AddListener(Close);
		}

		public override void SetProperties(IPopupProperties properties)
		{
			openOverlaySignal.Fire(new OpenOverlaySignal.Parameter(OverlayNameEnum.CurrencyOverlay));

			popupProperties = (BuyBoosterPopupProperties)properties;

			productGrantedSignal.Listen(OnProductGranted);

			var boosterType = popupProperties.BoosterType;

			BoosterImage.sprite = iconFactory.CreateBoosterIcon(boosterType);
			TitleText.text = stringFactory.GetBoosterName(boosterType);
			BoosterDescriptionText.text = stringFactory.GetBoosterDescription(boosterType);			
			InventoryAmountText.text = L10N.GetTextId("Common_Amount", boosterService.GetBoosterCount(boosterType));

			// The id is LOCAL_PACKAGE_BOOSTER_ID, a dot and the lowercased booster name. Suffixes
			// .1 through .4 then make exactly four tiers.
			var productId = ProductIds.LOCAL_PACKAGE_BOOSTER_ID + "." + popupProperties.BoosterType.ToString().ToLower();
			var productDefinitions = new List<ProductDefinition>() {
						productService.GetProductDefinitionById(productId + ".1"),
						productService.GetProductDefinitionById(productId + ".2"),
						productService.GetProductDefinitionById(productId + ".3"),
						productService.GetProductDefinitionById(productId + ".4") };

			// Children left over from an earlier opening go back to the pool first, so reusing the
			// popup does not stack extra items.
			objectPool.ReturnAllPooledClildren(BuyButtonList);
			foreach (var productDefinition in productDefinitions)
			{
				var obj = objectPool.GetPooledObject("ui", "BuyBoosterListItem");
				obj.transform.SetParent(BuyButtonList.transform, false);

				var view = obj.GetComponent<BuyBoosterListItemView>();
				view.SetProperties(productDefinition);
			}
		}

		protected override void DisableView()
		{
			productGrantedSignal.Unlisten(OnProductGranted);
		}

		private void OnProductGranted(ProductGrantedSignal.Parameter parameter)
		{
			if (parameter.Success)
			{
				var item = parameter.ProductDefinition.Payout.Item;
				// Any successful grant with a booster payout closes the popup, not only one of the
				// four listed tiers.
				if ((item != null) && (item.ItemType == ItemTypeEnum.BOOSTER))
				{
					soundService.PlaySfx(SoundId.UI_Purchase);
					Close();
				}
			}
		}

		public override void Close()
		{
			base.Close();

			pauseCatchFightSignal.Fire(new PauseCatchFightSignal.Parameter(false));
		}
	}
}
