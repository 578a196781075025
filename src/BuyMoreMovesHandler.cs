/*
 * Declares the signals that request and report a purchase of extra moves, and the handler that
 * buys extra turns with hard currency. Execute builds a price of EXTRA_TURNS_COST in HC, checks
 * whether the player can afford it, sets the turns and fires the result, then fires
 * PayPriceSignal.
 */
using System.Collections.Generic;
using Zenject;

namespace Briletec
{
    public class BuyMoreMovesSignal: Zenject.Signal<BuyMoreMovesSignal>
    {
        
    }

    public class BuyMoreMovesResultSignal: Zenject.Signal<BuyMoreMovesResultSignal.Parameter,BuyMoreMovesResultSignal>
    {
        public class Parameter
        {
            public readonly bool Success;

            public Parameter(bool success)
            {
                Success = success;
            }
        }

    }



    public class BuyMoreMovesHandler
    {

        [Inject]
        private PayPriceSignal payPriceSignal;

        [Inject]
        private ProductService productService;

        [Inject]
        private GameplayModel gameplayModel;

        [Inject]
        private BuyMoreMovesResultSignal resultSignal;

        public void Execute()
        {
           
            ProductPrice price = new ProductPrice
            {
                Currency = new Dictionary<CurrencyType, int>
                {
                    {CurrencyType.HC, BalancingValues.EXTRA_TURNS_COST}
                }
            };
            // On success TurnsLeft is set to EXTRA_TURNS_COUNT, replacing the remaining turns
            // instead of adding to them.
            if (productService.CanAfford(price))
            {
                gameplayModel.TurnsLeft.Value = BalancingValues.EXTRA_TURNS_COUNT;
                resultSignal.Fire(new BuyMoreMovesResultSignal.Parameter(true));
            }
            else
            {
                resultSignal.Fire(new BuyMoreMovesResultSignal.Parameter(false));
            }
            // Fires after the result signal, whichever branch ran.
            payPriceSignal.Fire(price);
        }
    }
}
