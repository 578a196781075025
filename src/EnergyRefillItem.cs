/*
 * A collectable Item_EnergyRefill board item. The generator gives it no amount, so it stays at 1.
 */
namespace Briletec
{
    public class EnergyRefillItem : BasicLevelItem
    {
        public EnergyRefillItem()
        {
            this.Type = LevelItemType.Item_EnergyRefill;
            this.IsCollectable = true;
        }
    }
}
