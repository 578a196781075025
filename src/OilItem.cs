/*
 * A collectable Item_Oil board item, flagged negative. Its TurnsLeft counter is not set here.
 */
namespace Briletec
{
    public class OilItem : BasicLevelItem
    {
        public int TurnsLeft;

        public OilItem()
        {
            this.Type = LevelItemType.Item_Oil;
            this.IsCollectable = true;
            this.IsPositiveItem = false;
        }
    }
}
