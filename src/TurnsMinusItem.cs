/*
 * A collectable Item_TurnsMinus board item, flagged negative, whose amount the generator draws.
 */
namespace Briletec
{
    public class TurnsMinusItem : BasicLevelItem
    {
        public TurnsMinusItem()
        {
            this.Type = LevelItemType.Item_TurnsMinus;
            this.IsCollectable = true;
            this.IsPositiveItem = false;
        }
    }
}
