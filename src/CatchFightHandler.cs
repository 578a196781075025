/*
 * Declares the signals for a catch fight: a start signal with no data, a catch request carrying
 * the fish item with success and retry flags, and a result signal with the same three read-only
 * fields. AchievementObserverService and ActivityChestService listen to CatchFishResultSignal, and
 * both ignore results whose Success is false.
 */
using Zenject;

namespace Briletec
{
    public class CatchFightStartedSignal: Zenject.Signal<CatchFightStartedSignal>
    {
        
    }

    public class CatchFishSignal: Zenject.Signal<CatchFishSignal.Parameter,CatchFishSignal>
    {
        public class Parameter
        {
            public readonly FishLevelItem FishLevelItem;
            public readonly bool Success;
            public readonly bool RetryCatch;


            public Parameter(FishLevelItem fishLevelItem, bool success, bool retryCatch)
            {
                FishLevelItem = fishLevelItem;
                Success = success;
                RetryCatch = retryCatch;
            }
        }
    }


    public class CatchFishResultSignal : Zenject.Signal<CatchFishResultSignal.CatchFishResultVO, CatchFishResultSignal>
    {
        public class CatchFishResultVO
        {
            public readonly FishLevelItem FishLevelItem;
            public readonly bool Success;
            public readonly bool RetryCatch;


            public CatchFishResultVO(FishLevelItem fishLevelItem, bool success, bool retryCatch)
            {
                FishLevelItem = fishLevelItem;
                Success = success;
                RetryCatch = retryCatch;
            }
        }

    }


}
