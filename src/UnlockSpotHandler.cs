/*
 * Unlocks a spot by id when it exists and is still locked, shows the unlock popup unless the
 * player is below level 2, and tracks the unlock.
 */
using Zenject;

namespace Briletec
{
    public class UnlockSpotSignal : Signal<UnlockSpotSignal.Parameter, UnlockSpotSignal>
    {
        public class Parameter
        {
            public readonly int SpotId;
            
            public Parameter(int spotId)
            {
                this.SpotId = spotId;
            }
        }
    }
    
    public class UnlockSpotHandler
    {
        [Inject]
        private SpotService spotService;

        [Inject]
        private PlayerService playerService;
        
        [Inject]
        private OpenPopupSignal openPopupSignal;
        
        [Inject]
        private TrackingService trackingService;

        public void Execute(UnlockSpotSignal.Parameter parameter)
        {
            var spot = spotService.GetSpot(parameter.SpotId);
            // A missing or already unlocked spot makes the signal a no-op, so repeated unlock
            // signals neither reopen the popup nor track twice.
            if (spot != null && !spot.IsUnlocked)
            {
                spot.UnlockSpot();

                if (!playerService.IsBelowLevel2())
                {
                    openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.UnlockSpotPopup, new UnlockSpotPopupProperties(spot)));
                }
                // Tracking happens whether or not the popup was shown.
                trackingService.TrackUnlockSpot(spot.Definition.Id);
            }
        }
    }
}
