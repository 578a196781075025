/*
 * Declares two Zenject signals. The first requests a level, with a readonly Parameter carrying the
 * cast result and the equipment set. The second carries the GeneratedLevel back out, fired by
 * GenerateLevelHandler after it stores the level.
 */
using Zenject;

namespace Briletec
{
    public class GenerateLevelSignal : Signal<GenerateLevelSignal.Parameter, GenerateLevelSignal>
    {
        public class Parameter
        {
            public readonly CastResult CastResult;
            public readonly EquipmentSetVO EquipmentSetVO;

            public Parameter(CastResult castResult, EquipmentSetVO equipmentSetVO)
            {
                CastResult = castResult;
                EquipmentSetVO = equipmentSetVO;
            }
        }
    }
    
    public class GenerateLevelResultSignal : Signal<GeneratedLevel, GenerateLevelResultSignal>
    {
    }
}
