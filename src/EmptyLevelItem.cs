/*
 * A board item that sets no type, flags or amount beyond the base defaults.
 */
namespace Briletec
{
    public class EmptyLevelItem : BasicLevelItem
    {
        public EmptyLevelItem()
        {
        }
    }
}
