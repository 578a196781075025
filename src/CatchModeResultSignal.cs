/*
 * Zenject signal reporting how a catch fight ended. Its nested Parameter pairs the fight result
 * with the fish item it concerned in readonly fields, and CatchModeResultHandler reads both.
 */
using Zenject;

namespace Briletec
{
    public class CatchModeResultSignal : Signal<CatchModeResultSignal.Parameter,CatchModeResultSignal>
    {
        public class Parameter
        {
            public readonly CatchFightResult CatchFightResult;
            public readonly FishLevelItem FishLevelItem;

            public Parameter(CatchFightResult catchFightResult, FishLevelItem fishLevelItem)
            {
                CatchFightResult = catchFightResult;
                FishLevelItem = fishLevelItem;
            }
        }
    }
}
