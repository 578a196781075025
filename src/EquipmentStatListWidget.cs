using System;
using UnityEngine;

namespace Briletec
{
    /// <summary>
    /// Rebuilds the list with one pooled row per stat whose value is above zero, in enum order,
    /// like ConsumableStatListWidget; a single part may also show what its next level adds.
    /// </summary>
    public class EquipmentStatListWidget : UIView
    {
        public enum ChangeDisplay
        {
            /// <summary>
            /// Each row also shows the gain of the next level, none at the maximum level.
            /// </summary>
            WithChanges
        }

        public GameObject StatList;

        public void SetProperties(EquipmentVO equipmentVO, ChangeDisplay changeDisplay, string itemPrefabName, bool fullText)
        {
            ClearList();

            foreach (EquipmentStatEnum statEnum in Enum.GetValues(typeof(EquipmentStatEnum)))
            {
                float stat = equipmentVO.GetEquipmentStatValue(statEnum);
                if (stat > 0)
                {
                    float change = changeDisplay == ChangeDisplay.WithChanges ? equipmentVO.GetEquipmentStatValueUpgradeDelta(statEnum) : 0;
                    InitItemPrefab(statEnum, stat, change, fullText, itemPrefabName);
                }
            }
        }

        /// <summary>
        /// Totals of a set or of one equipment type; they have no next level, so no change is
        /// shown.
        /// </summary>
        public void SetProperties(IEquipmentStats equipmentStats, string itemPrefabName, bool fullText)
        {
            ClearList();

            foreach (EquipmentStatEnum statEnum in Enum.GetValues(typeof(EquipmentStatEnum)))
            {
                float stat = equipmentStats.GetEquipmentStatValue(statEnum);
                if (stat > 0)
                {
                    InitItemPrefab(statEnum, stat, 0, fullText, itemPrefabName);
                }
            }
        }

        private void ClearList()
        {
            // Previous rows go back to the pool before new ones are taken, so rows are never
            // duplicated.
            objectPool.ReturnAllPooledClildren(StatList);
        }

        private void InitItemPrefab(EquipmentStatEnum statEnum, float statValue, float change, bool fullText, string itemPrefabName)
        {
            GameObject go = objectPool.GetPooledObject("ui", itemPrefabName);
            go.transform.SetParent(StatList.transform, false);
            var itemView = go.GetComponent<EquipmentStatListItemView>();
            itemView.SetProperties(statEnum, statValue, change, fullText);
        }
    }
}
