/*
 * Zenject signal carrying the MarketItemVO of which one unit is sold.
 */
using Zenject;

namespace Briletec
{
    public class SellMarketItemSignal : Signal<MarketItemVO, SellMarketItemSignal>
    {
    }
}
