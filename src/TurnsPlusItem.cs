/*
 * A collectable Item_TurnsPlus board item that keeps the positive default.
 */
namespace Briletec
{
    public class TurnsPlusItem : BasicLevelItem
    {
        public TurnsPlusItem()
        {
            this.Type = LevelItemType.Item_TurnsPlus;
            this.IsCollectable = true;
        }
    }
}
