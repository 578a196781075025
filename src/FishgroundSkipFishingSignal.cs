/*
 * Zenject signal carrying the FishgroundVO whose fishing time is to be skipped.
 */
using Zenject;

namespace Briletec
{
    public class FishgroundSkipFishingSignal : Signal<FishgroundVO, FishgroundSkipFishingSignal>
    {
    }
}
