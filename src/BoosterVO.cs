/*
 * Holds one booster type's stock and unlock flag as an IItem of type BOOSTER, whose item id is the
 * enum value and whose rarity is always COMMON. GetPO and FillFromPO copy the same three fields to
 * and from BoosterPO, with the type stored as an int.
 */
using Briletec.Persistence;

namespace Briletec
{
    public class BoosterVO: IItem
    {
        public BoosterType BoosterType;
        public int Amount;
        public bool IsUnocked;

        /// <summary>
        /// IsUnocked starts false; only the type and amount are set here.
        /// </summary>
        public BoosterVO(BoosterType boosterType, int amount)
        {
            BoosterType = boosterType;
            Amount = amount;
        }

        public ItemTypeEnum ItemType => ItemTypeEnum.BOOSTER;

        public int ItemId => (int)BoosterType;

        public RarityEnum Rarity => RarityEnum.COMMON;





        public BoosterPO GetPO()
        {
            BoosterPO po = new BoosterPO
            {
                BoosterType = (int) BoosterType,
                Amount = Amount,
                IsUnocked = IsUnocked
            };
            return po;
        }


        public void FillFromPO(BoosterPO po)
        {
            BoosterType = (BoosterType) po.BoosterType;
            Amount = po.Amount;
            IsUnocked = po.IsUnocked;
        }


    }
}
