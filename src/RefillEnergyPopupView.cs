/*
 * Offers two ways to refill energy, an HC purchase and a video product, and both are bought by
 * firing the buy-product signal. SetProperties loads both product definitions, sets the price
 * label and the video button's availability, then listens for product grants. A successful grant
 * of either product closes the popup, and DisableView stops listening.
 */
using UnityEngine.UI;
using Zenject;

namespace Briletec {
	public class RefillEnergyPopupView : PopupView {
        public Button CloseButton;
		public CostLabelButton RefillButton;
        public Button RefillVideoButton;

		[Inject]
		ProductService productService;
		[Inject]
		BuyProductSignal buyProductSignal;
        [Inject]
        ProductGrantedSignal productGrantedSignal;
        private ProductDefinition productRefill;
        private ProductDefinition productRefillVideo;

        private void Awake() {
			viewName = PopupNameEnum.RefillEnergyPopup.ToString();
            CloseButton.onClick.AddListener(OnCloseButton);
			RefillButton.onClick.AddListener(OnRefillButton);
            RefillVideoButton.onClick.AddListener(OnRfillVideoButton);
        }

		public override void SetProperties(IPopupProperties properties) {
			productRefill = productService.GetProductDefinitionById(ProductIds.LOCAL_PACKAGE_ENERGY_REFILL);
			productRefillVideo = productService.GetProductDefinitionById(ProductIds.LOCAL_PACKACGE_VIDEO_ENERGY);

			// The label shows the refill price taken from its HC entry.
			RefillButton.SetCost(productRefill.Price.Currency[CurrencyType.HC], CurrencyType.HC, L10N.GetTextId("RefillEnergyPopup_FullRefill"), null);

            UpdateRefillVideoButton();

            productGrantedSignal.Listen(OnProductGranted);
        }

        protected override void DisableView() {
            productGrantedSignal.Unlisten(OnProductGranted);
        }

        private void UpdateRefillVideoButton() {
            // Checked only when the popup is set up, not again after later grants.
            RefillVideoButton.interactable = productService.IsProductAvailable(productRefillVideo);
        }

        private void OnProductGranted(ProductGrantedSignal.Parameter parameter) {
            // Grants for other products are ignored, and a failed grant leaves the popup open.
            if(parameter.ProductDefinition.ProductId == productRefill.ProductId
                || parameter.ProductDefinition.ProductId == productRefillVideo.ProductId) {
                if(parameter.Success) {
                    Close();
                }
            }
        }

		private void OnRefillButton() {
			buyProductSignal.Fire(productRefill);
		}

        private void OnRfillVideoButton() {
			buyProductSignal.Fire(productRefillVideo);
		}

        private void OnCloseButton() {
            Close();
        }
    }
}
