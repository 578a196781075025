/*
 * Zenject signal carrying the FishgroundVO whose recovery is to be skipped.
 */
using Zenject;

namespace Briletec
{
    public class FishgroundSkipRecoverySignal : Signal<FishgroundVO, FishgroundSkipRecoverySignal>
    {
    }
}
