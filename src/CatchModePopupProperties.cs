/*
 * Holds the fish level item, equipment set and spot handed to the catch-mode popup, set once
 * through the constructor and read-only afterwards.
 */
using UnityEngine;

namespace Briletec
{
    public class CatchModePopupProperties : IPopupProperties
    {
        public readonly FishLevelItem FishLevelItem;
        public readonly EquipmentSetVO EquipmentSet;
        public readonly SpotVO SpotVO;

        public CatchModePopupProperties(FishLevelItem fishLevelItem, EquipmentSetVO equipmentSet, SpotVO spotVO)
        {
            FishLevelItem = fishLevelItem;
            EquipmentSet = equipmentSet;
            SpotVO = spotVO;
        }
    }
}
