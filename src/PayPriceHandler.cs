/*
 * Removes a price's currency amounts when the currency service reports them affordable; otherwise
 * it opens the out-of-currency popup.
 */
using System.Linq;
using Zenject;

namespace Briletec
{
    public class PayPriceHandler
    {
        [Inject]
        private CurrencyService currencyService;
        [Inject]
        private OpenPopupSignal openPopupSignal;

        public void Execute(ProductPrice price)
        {
            if (currencyService.CanAfford(price.Currency))
            {
                currencyService.RemoveCurrency(price.Currency);
            }
            else
            {
                // The popup names the currency of the first pair in the dictionary; the skip
                // handlers build single-HC prices, so there it is HC.
                var freePair = price.Currency.FirstOrDefault();
                openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.OutOfCurrencyPopup, new OutOfCurrencyPopupProperties(freePair.Key)));
            }
        }
    }
}
