using System.Collections.Generic;
using Briletec.Definition;
using Briletec.Persistence;

namespace Briletec
{
    /// <summary>
    /// Observable ship state made of a LevelVO and a list of upgrade definitions indexed by level
    /// number. The next level's definition gives the upgrade cost and minimum player level, and the
    /// current level's definition gives the production rates. Only the id and current level go into
    /// ShipPO, and FillFromPO writes the level back without calling ValuesChanged.
    /// </summary>
    public class ShipVO : ObservableVO<ShipVO>
    {
        public List<ShipUpgradeDefinition> ShipUpgradeDefinition;
        public int Id;
        public LevelVO Level;

        public int FishgroundsNeededForUnlock;

        public void UpgradeShip()
        {
            // Checks only max level, not locking or cost; at max level the call does nothing.
            if (!Level.IsMaxLevel)
            {
                Level.CurrentLevel++;
                ValuesChanged();
            }
        }

        public bool IsLocked()
        {
            // Level 0 means locked, so CanBeUpgraded stays false until something raises the level
            // to 1 or more.
            return Level.CurrentLevel < 1;
        }

        public ShipUpgradeDefinition GetUpgradeDefinitionLevel(int level)
        {
            // Indexes by level directly, so entry 0 belongs to level 0 and the level must be below
            // the list's count.
            return ShipUpgradeDefinition[level];
        }

        public int MinPlayerLevel
        {
            // At max level there is no next definition to read, so the result is 0.
            get { return Level.IsMaxLevel ? 0 : GetUpgradeDefinitionLevel(Level.NextLevel).MinPlayerLevel; }
        }

        public int ScCostForUpgrade
        {
            get { return Level.IsMaxLevel ? 0 : GetUpgradeDefinitionLevel(Level.NextLevel).ScCost; }
        }

        public int FishPerHour
        {
            get { return GetUpgradeDefinitionLevel(Level.CurrentLevel).FishPerHour; }
        }

        public int EquipmentPerHour
        {
            get { return GetUpgradeDefinitionLevel(Level.CurrentLevel).EquipmentPerHour; }
        }

        public ProductPrice GetPriceForUpgrade()
        {
            // The price holds only SC, with an amount of 0 at max level.
            ProductPrice productPrice = new ProductPrice {Currency = new Dictionary<CurrencyType, int>()};
            productPrice.Currency.Add(CurrencyType.SC, ScCostForUpgrade);
            return productPrice;
        }

        public bool CanBeUpgraded
        {
            get { return !IsLocked() && !Level.IsMaxLevel; }
        }

        public void FillFromPO(ShipPO po)
        {
            Level.CurrentLevel = po.Level;
        }

        public ShipPO GetPO()
        {
            return new ShipPO()
            {
                Id = Id,
                Level = Level.CurrentLevel
            };
        }
    }
}
