/*
 * A collectable board item of type Item_Energy. The generator sets its amount.
 */
namespace Briletec
{
    public class EnergyItem : BasicLevelItem
    {
        public EnergyItem()
        {
            this.Type = LevelItemType.Item_Energy;
            this.IsCollectable = true;
        }
    }
}
