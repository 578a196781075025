/*
 * Marks the start cell during generation and sets no type or flags of its own.
 */
namespace Briletec
{
    public class StartPosLevelItem : BasicLevelItem
    {
        public StartPosLevelItem()
        {
        }
    }
}
