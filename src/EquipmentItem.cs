/*
 * A collectable board item that carries an equipment value object. Its rarity comes from that
 * object, so EquipmentVO must be set before Rarity is read.
 */
namespace Briletec
{
    using UnityEngine;

    public class EquipmentItem : BasicLevelItem
    {
        public EquipmentVO EquipmentVO;

        public EquipmentItem()
        {
            this.Type = LevelItemType.Item_Equipment;
            this.IsCollectable = true;
        }

        public override RarityEnum Rarity
        {
            get
            {
                return this.EquipmentVO.Rarity;
            }
        }
    }
}
