/*
 * Carries the fishground that the ship-selection popup sends ships to.
 */
namespace Briletec {
    public class SelectShipPopupProperties : IPopupProperties {
        public FishgroundVO FishgroundVO;
        
		public SelectShipPopupProperties(FishgroundVO fishgroundVo) {
			FishgroundVO = fishgroundVo;
		}
	}
}
