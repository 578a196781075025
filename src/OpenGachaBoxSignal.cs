/*
 * Zenject signal whose readonly Parameter holds the id of the gacha box to open;
 * ClaimQuestRewardHandler fires it for positive ids.
 */
using Zenject;

namespace Briletec
{
    public class OpenGachaBoxSignal : Signal<OpenGachaBoxSignal.Parameter, OpenGachaBoxSignal>
    {
        public class Parameter
        {
            public readonly int GachaBoxId;

            public Parameter(int gachaBoxId)
            {
                GachaBoxId = gachaBoxId;
            }
        }
    }
}
