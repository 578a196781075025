/*
 * Opens the level-up popup and tracks the level up, both with the player's level as read from the
 * player service at the time of the call.
 */
using Zenject;

namespace Briletec
{
    public class LevelUpHandler
    {
        [Inject]
        private PlayerService playerService;
        [Inject]
        private OpenPopupSignal openPopupSignal;
        [Inject]
        private TrackingService trackingService;

        public void Execute()
        {
             openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.LevelUpPopup, new LevelUpPopupProperties(playerService.PlayerLevel)));

             trackingService.TrackLevelUp(playerService.PlayerLevel);
        }
    }
}
