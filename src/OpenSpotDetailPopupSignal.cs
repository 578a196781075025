/*
 * Zenject signal carrying the SpotVO whose detail popup should open.
 */
using Zenject;

namespace Briletec
{
    public class OpenSpotDetailPopupSignal : Signal<SpotVO, OpenSpotDetailPopupSignal>
    {
    }
}
