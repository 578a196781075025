/*
 * Zenject signal carrying the ProductPrice to pay; the purchase and skip handlers fire it even
 * when the price is unaffordable.
 */
using Zenject;

namespace Briletec
{
    public class PayPriceSignal : Signal<ProductPrice, PayPriceSignal>
    {
    }
}
