/*
 * Zenject signal carrying the QuestVO whose reward is claimed, the input
 * ClaimQuestRewardHandler.Execute takes.
 */
using Zenject;

namespace Briletec
{
    public class ClaimQuestRewardSignal : Signal<QuestVO, ClaimQuestRewardSignal>
    {
    }
}
