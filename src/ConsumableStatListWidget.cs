/*
 * Rebuilds the stat rows for one equipment item. All pooled rows under StatList go back to the
 * pool, then every EquipmentStatEnum value is checked and each stat with a value above zero gets a
 * row from the pool using the named prefab.
 */
using UnityEngine;
using Zenject;
using System;
namespace Briletec
{
    public class ConsumableStatListWidget : UIView
    {
        public GameObject StatList;

        public void SetProperties(EquipmentVO equipmentVO, bool fullText, string itemPrefabName)
        {
            ClearList();

            foreach (EquipmentStatEnum statEnum in Enum.GetValues(typeof(EquipmentStatEnum)))
            {
                float stat = equipmentVO.GetEquipmentStatValue(statEnum);
                // Stats of zero or below get no row.
                if (stat > 0)
                {
                    InitItemPrefab(statEnum, equipmentVO.GetEquipmentStatValue(statEnum), fullText, itemPrefabName);
                }
            }
        }

        private void ClearList()
        {
            objectPool.ReturnAllPooledClildren(StatList);
        }

        private void InitItemPrefab(EquipmentStatEnum statEnum, float statValue, bool fullText, string itemPrefabName)
        {
            // The pooled prefab must carry a ConsumableStatListItemView component.
            GameObject go = objectPool.GetPooledObject("ui", itemPrefabName);
            // With worldPositionStays false, the row keeps its local layout values under StatList.
            go.transform.SetParent(StatList.transform, false);
            var itemView = go.GetComponent<ConsumableStatListItemView>();
            itemView.SetProperties(statEnum, statValue, fullText);
        }
    }
}
