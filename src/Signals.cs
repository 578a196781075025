/*
 * Declares the game's Zenject signal types. A signal with one type argument carries no payload.
 * One with two carries the first type as its payload, and the signal's own type comes last.
 * Signals that need a small payload declare a nested Parameter class whose readonly fields are set
 * only in its constructor.
 */
using Briletec.Persistence;
using Zenject;

namespace Briletec
{
    /// <summary>
    /// No payload: listeners learn only that timed shop offers changed.
    /// </summary>
    public class TimedShopOffersUpdatedSignal : Signal<TimedShopOffersUpdatedSignal>{}

    /// <summary>
    /// Carries the updated SpotVO itself.
    /// </summary>
    public class SpotUpdatedSignal : Signal<SpotVO, SpotUpdatedSignal>{}

    public class FishgroundUpdatedSignal : Signal<FishgroundVO, FishgroundUpdatedSignal>{}

    public class ShipUpdatedSignal : Signal<ShipVO, ShipUpdatedSignal>{}

    public class SpotQuestUpdatedSignal : Signal<QuestVO, SpotQuestUpdatedSignal>{}

    public class BoosterUpdatedSignal : Signal<BoosterVO, BoosterUpdatedSignal> {}

    public class BoosterUnlockedSignal : Signal<BoosterVO, BoosterUnlockedSignal> {}

    /// <summary>
    /// Carries only the currency type that changed, not its new amount.
    /// </summary>
    public class CurrencyUpdatedSignal : Signal<CurrencyUpdatedSignal.Parameter, CurrencyUpdatedSignal>
    {
        #region parameters

        public new class Parameter
        {
            public readonly CurrencyType CurrencyType;

            public Parameter(CurrencyType currencyType)
            {
                CurrencyType = currencyType;
            }
        }

        #endregion
    }

    /// <summary>
    /// Carries the MarketItemVO that changed.
    /// </summary>
    public class MarketItemUpdatedSignal : Signal<MarketItemVO, MarketItemUpdatedSignal>{}

    public class EquipmentUpdatedSignal : Signal<EquipmentVO, EquipmentUpdatedSignal>{}

    public class EquipmentSetUpdatedSignal : Signal<EquipmentSetVO, EquipmentSetUpdatedSignal>{}

    public class TimedQuestListUpdatedSignal: Signal<TimedQuestListVO, TimedQuestListUpdatedSignal>{}

    public class TimedQuestItemUpdatedSignal : Signal<TimedQuestItemVO, TimedQuestItemUpdatedSignal>{}

    public class TimedQuestServiceUpdatedSignal: Signal<TimedQuestServiceUpdatedSignal>{}

    public class AchievementUpdatedSignal : Signal<AchievementVO, AchievementUpdatedSignal> {}

    public class FishUpdatedSignal : Signal<FishVO, FishUpdatedSignal> {}

    public class MarketOffersUpdatedSignal : Signal<MarketOffersUpdatedSignal>{}

    /// <summary>
    /// Carries the InGameNotificationType that changed.
    /// </summary>
    public class NotificationUpdateSignal : Signal<NotificationUpdateSignal.Parameter, NotificationUpdateSignal>
    {
        #region parameters

        public new class Parameter
        {
            public readonly InGameNotificationType InGameNotificationType;

            public Parameter(InGameNotificationType inGameNotificationType)
            {
                InGameNotificationType = inGameNotificationType;
            }
        }

        #endregion
    }

    /// <summary>
    /// PlayerService fires this after SetXp or AddXp changes XP, and before AddXp's level-up
    /// signal.
    /// </summary>
    public class PlayerUpdatedSignal : Signal<PlayerUpdatedSignal>{}

    public class ActivityChestCounterUpdatedSignal: Signal<ActivityChestCounterUpdatedSignal>{}

    /// <summary>
    /// Carries the TimerVO that finished.
    /// </summary>
    public class TimerFinishedSignal : Signal<TimerVO, TimerFinishedSignal>{}

    public class CollectableReadyToSpawnSignal : Signal<CollectableReadyToSpawnSignal.Parameter, CollectableReadyToSpawnSignal>
    {
        #region parameters

        public new class Parameter
        {
            public readonly CollectablesType CollectablesType;
            public Parameter(CollectablesType collectablesType)
            {
                CollectablesType = collectablesType;
            }
        }

        #endregion
    }

    /// <summary>
    /// Same payload shape as CollectableReadyToSpawnSignal: a CollectablesType and nothing else.
    /// </summary>
    public class CollectCollectableSignal : Signal<CollectCollectableSignal.Parameter, CollectCollectableSignal>
    {
        #region parameters

        public new class Parameter
        {
            public readonly CollectablesType CollectablesType;
            public Parameter(CollectablesType collectablesType)
            {
                CollectablesType = collectablesType;
            }
        }

        #endregion
    }

    /// <summary>
    /// Pairs a LeaderboardId with an int score.
    /// </summary>
    public class LeaderBoardScoreChangedSignal : Signal<LeaderBoardScoreChangedSignal.Parameter, LeaderBoardScoreChangedSignal>
    {
        #region parameters

        public new class Parameter
        {
            public readonly LeaderboardId LeaderboardId;
            public readonly int Score;
            public Parameter(LeaderboardId leaderboardId, int score)
            {
                LeaderboardId = leaderboardId;
                Score = score;
            }
        }

        #endregion
    }

    /// <summary>
    /// Carries one ISpecialEventVO, while SpecialEventsUpdatedSignal below carries no payload.
    /// </summary>
    public class SpecialEventUpdatedSignal : Signal<ISpecialEventVO, SpecialEventUpdatedSignal> {}

    public class SpecialEventsUpdatedSignal : Signal<SpecialEventsUpdatedSignal>{}
}
