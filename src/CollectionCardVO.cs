/*
 * Holds a player's collection card: a count of collected cards plus a level. The card counts as
 * unlocked once its level is above zero. Upgrade checks and costs read the definition's CardCost
 * and ScCost lists at index NextLevel. GetPriceForUpgrade writes the SC cost into one reused
 * ProductPrice.
 */
using Briletec.Definition;

namespace Briletec
{
    public class CollectionCardVO : ICollectionCardVO
    {
        public readonly int ContentId; // e.g. an Eq-ID normally and a fish-ID for creatures
        public readonly CardUpgradeDefinition CardUpgradeDefinition;

        private int collectedCards;

        private readonly ProductPrice price = new ProductPrice();
        private LevelVO level = new LevelVO();

        public CollectionCardVO(int contentId, CardUpgradeDefinition cardUpgradeDefinition)
        {
            ContentId = contentId;
            CardUpgradeDefinition = cardUpgradeDefinition;

            // The lists have one entry per level starting at level 0, so four CardCost entries
            // give MaxLevel 3.
            Level.MaxLevel = cardUpgradeDefinition.CardCost.IdList.Count - 1;
        }

        public int CollectedCards
        {
            get { return collectedCards; }

            set
            {
                collectedCards = value;
                // Receiving any cards unlocks a level-0 card by moving it to level 1; higher
                // levels are left alone.
                if (Level.CurrentLevel == 0)
                {
                    Level.CurrentLevel = 1;
                }
            }
        }

        public LevelVO Level
        {
            get { return level; }
        }

        public bool IsUnlocked
        {
            get { return Level.CurrentLevel > 0; }
        }

        public bool CanBeUpgraded
        {
            get { return !Level.IsMaxLevel && HasEnoughCardsForUpgrade; }
        }

        public bool HasEnoughCardsForUpgrade
        {
            get { return CollectedCards >= CardCostForNextLevel; }
        }

        public int CardCostForNextLevel
        {
            get { return Level.IsMaxLevel ? 0 : CardUpgradeDefinition.CardCost.IdList[Level.NextLevel]; }
        }

        public int ScCostForNextLevel
        {
            get { return Level.IsMaxLevel ? 0 : CardUpgradeDefinition.ScCost.IdList[Level.NextLevel]; }
        }

        /// <summary>
        /// Returns the same instance on every call, so an earlier result changes when this is
        /// called again.
        /// </summary>
        public ProductPrice GetPriceForUpgrade()
        {
            price.Currency[CurrencyType.SC] = ScCostForNextLevel;
            return price;
        }
    }
}
