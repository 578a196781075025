/*
 * Gives the currency overlay its view name, taken from the overlay enum, at Awake.
 */
namespace Briletec
{

    public class CurrencyOverlayView : OverlayView
    {
        private void Awake()
        {
            this.viewName = OverlayNameEnum.CurrencyOverlay.ToString();
        }
    }
}
