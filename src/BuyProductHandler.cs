/*
 * Dispatches a product purchase by the kind of price it carries, checked in a fixed order:
 * real-money package, then rewarded video, then a positive time, and otherwise a currency price.
 * Video and timed prices act only when the product service reports the product available. A
 * currency price grants the payout only if affordable, but fires the pay-price signal in every
 * case.
 */
using Zenject;

namespace Briletec
{
    public class BuyProductHandler
    {
        [Inject]
        private PaymentService paymentService;
        [Inject]
        private IAdService adService;
        [Inject]
        private PayPriceSignal payPriceSignal;
        [Inject]
        private ProductService productService;
        [Inject]
        private ShopService shopService;
    
        public void Execute(ProductDefinition productDefinition)
        {
            // A real-money package outranks every other price field, so a product with both a
            // package and a video price is bought with real money.
            if (productDefinition.Price.RealMoneyPackage != null)
            {
                paymentService.BuyProduct(productDefinition.Price.RealMoneyPackage);
            }
            else if (productDefinition.Price.Video != null)
            {
                if (productService.IsProductAvailable(productDefinition.ProductId))
                {
                    // A video price with a positive time also registers the timed collection right
                    // after the video is requested; this branch never grants the payout itself.
                    adService.ShowRewardedVideo(productDefinition.Price.Video);

                    // if this product will be timed then collect it !
                    if (productDefinition.Price.Time > 0)
                    {
                        shopService.CollectTimedProduct(productDefinition);
                    }                
                }
            }
            else if(productDefinition.Price.Time > 0)
            {
                if (productService.IsProductAvailable(productDefinition.ProductId))
                {
                    // A free timed product is registered as collected before its payout is
                    // granted.
                    shopService.CollectTimedProduct(productDefinition);
                    productService.GrantPayout(productDefinition);
                }
            }
            else
            {
                ProductPrice price = productDefinition.Price;
                // Affordability gates only the payout; the price is still fired below when it
                // cannot be afforded.
                if (productService.CanAfford(price))
                {
                    productService.GrantPayout(productDefinition);
                }
                payPriceSignal.Fire(price);            
            }
        }
    }
}
