/*
 * A collectable board item whose currency type, such as SC or HC, the caller passes in.
 */
namespace Briletec
{
    public class CurrencyItem : BasicLevelItem
    {
        public CurrencyItem(LevelItemType type)
        {
            this.Type = type;
            this.IsCollectable = true;
        }
    }
}
