/*
 * Zenject signal carrying one ProductDefinition, the input BuyProductHandler.Execute takes.
 */
using Zenject;

namespace Briletec
{
    public class BuyProductSignal : Signal<ProductDefinition, BuyProductSignal>
    {
    }
}
