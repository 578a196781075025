/*
 * Unlocks a fishground in a spot and opens the unlock popup with empty properties. It then asks
 * the ship service to recheck ship unlocks, passing true.
 */
using Zenject;

namespace Briletec
{
    public class UnlockFishgroundHandler
    {
        [Inject]
        private SpotService spotService;
        [Inject]
        private ShipService shipService;
        [Inject]
        private OpenPopupSignal openPopupSignal;

        public void Execute(UnlockFishgroundSignal.Parameter parameter)
        {
            spotService.GetSpot(parameter.SpotId).UnlockFishground(parameter.FishgroundId);

            openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.UnlockFishgroundPopup, new UnlockFishgroundPopupProperties()));

            shipService.CheckShipUnlocks(true);
        }
    }
}
