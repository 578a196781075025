/*
 * Parameterless Zenject signal whose nested Handler decides whether to open the rating popup. It
 * returns early for players below level 2, for players who have rated, and when the popup was
 * already shown this session. Otherwise it shows the popup once the total session count reaches a
 * threshold that depends on how often it was shown. Each showing is recorded on the player service
 * before the popup fires.
 */
using Zenject;

namespace Briletec
{
    public class CheckRatetingPopupDisplaySignal : Signal<CheckRatetingPopupDisplaySignal>
    {
        public class Handler
        {
            [Inject]
            private OpenPopupSignal openPopupSignal;
            [Inject]
            private PlayerService playerService;
            
            public void Execute()
            {
                if (playerService.IsBelowLevel2())
                {
                    return;
                }

                if (playerService.HasRated)
                {
                    return;
                }
                
                if (playerService.RateMeShownThisSession)
                {
                    return;
                }
                
                // Thresholds rise per showing: at a count of 0 it needs 3 or more sessions, at 1
                // it needs 10, at 2 it needs 20; any other count matches no case, so nothing is
                // shown.
                switch (playerService.RateMeShownCount)
                {
                    case 0:
                        if (playerService.GetTotalSessionCount() >= 3)
                        {
                            ShowRatePopup();
                        }
                        break;
                    case 1:
                        if (playerService.GetTotalSessionCount() >= 10)
                        {
                            ShowRatePopup();
                        }
                        break;
                    case 2:
                        if (playerService.GetTotalSessionCount() >= 20)
                        {
                            ShowRatePopup();
                        }
                        break;
                }
            }

            private void ShowRatePopup()
            {
                // The showing is recorded first, then the popup opens with no properties.
                playerService.RateMeShown();
                openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.RatingPopup, null));
            }
        }
    }
}
