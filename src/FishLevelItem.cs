/*
 * A collectable fish on the board with its catch data: the spot, fish data, size category and
 * size, and the outcome flags. It also holds XP and SC multipliers that default to 1.
 */
namespace Briletec
{
    public class FishLevelItem : BasicLevelItem
    {
        public int SpotId;
        public FishVO FishVO;
        public FishSizeCategoryEnum FishSizeCategory;
        public float Size;
        public bool WasCatchSuccessfull;
        public bool IsRecord;
        public float CustomFFF;
        public bool IsAlwaysWin;
        public float XpBoost = 1f;
        public float ScBoost = 1f;

        public FishLevelItem()
        {
            this.Type = LevelItemType.Item_Fish;
            this.IsCollectable = true;
        }

        public override RarityEnum Rarity
        {
            get
            {
                return this.FishVO.Rarity;
            }
        }

        public float GetFFF()
        {
            // A positive CustomFFF overrides the fish's own value for this size category. A value
            // of 0 or less falls back to FishVO.
            return CustomFFF > 0f ? CustomFFF : FishVO.GetFFF(FishSizeCategory);
        }
    }
}
