/*
 * Zenject signal carrying the FishgroundVO to collect; FishgroundSkipFishingHandler fires it after
 * ending the timer early.
 */
using Zenject;

namespace Briletec
{
    public class FishgroundCollectShipSignal : Signal<FishgroundVO, FishgroundCollectShipSignal>
    {
    }
}
