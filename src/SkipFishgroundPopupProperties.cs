/*
 * Holds the fishground a skip popup acts on; it is set once in the constructor.
 */
namespace Briletec
{
    public class SkipFishgroundPopupProperties : IPopupProperties
    {
        public readonly FishgroundVO FishgroundVO;

        public SkipFishgroundPopupProperties(FishgroundVO fishgroundVO)
        {
            FishgroundVO = fishgroundVO;
        }
    }
}
