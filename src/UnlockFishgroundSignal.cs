/*
 * Zenject signal whose readonly Parameter names a spot and a fishground in it;
 * ClaimQuestRewardHandler fires it with the quest's spot and reward fishground id, which may be 0.
 */
using Zenject;

namespace Briletec
{
    public class UnlockFishgroundSignal : Signal<UnlockFishgroundSignal.Parameter, UnlockFishgroundSignal>
    {
        public class Parameter
        {
            public readonly int SpotId;
            public readonly int FishgroundId;

            public Parameter(int spotId, int fishgroundId)
            {
                SpotId = spotId;
                FishgroundId = fishgroundId;
            }
        }
    }
}
