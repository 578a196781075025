/*
 * Handles a tap on a spot according to the current lesson step. During the three spot-opening
 * tutorial steps it moves to the spot and advances the lesson, and during the two ship popup steps
 * it does nothing. Otherwise it opens the spot details popup. If the spot is locked or its unlock
 * box has not been collected, it instead plays a locked sound and shows red overlay text.
 */
using UnityEngine;
using Zenject;

namespace Briletec
{
    public class OpenSpotDetailPopupHandler
    {
        [Inject]
        private LessonService lessonService;

        [Inject]
        private GoToSpotSignal goToSpotSignal;

        [Inject]
        private OpenScreenSignal openScreenSignal;

        [Inject]
        private ShowOverlayTextSignal showOverlayTextSignal;
        
        [Inject]
        private SoundService soundService;

        public void Execute(SpotVO spotVO)
        {
            switch (lessonService.CurrentLessonStep)
            {
                case LessonStep.FIRST_SPOT_OPEN:
                case LessonStep.SECOND_SPOT_OPEN:
                case LessonStep.THIRD_SPOT_OPEN:
                    ExecuteTutorial(spotVO);
                    break;
                case LessonStep.SHIP_OPEN_SEND_POPUP:
                case LessonStep.SHIP_OPEN_SKIP_POPUP:
                    // Taps are ignored while either ship popup step is active.
                    break;
                default:
                    ExecuteNormal(spotVO);
                    break;
            }
        }

        public void ExecuteNormal(SpotVO spotVO)
        {
            // A spot must be unlocked and have its unlock box collected before its details open;
            // each failure shows its own text id.
            if (spotVO.IsUnlocked)
            {
                if (spotVO.UnlockBoxCollected)
                {
                    openScreenSignal.Fire(new OpenScreenSignal.Parameter(ScreenNameEnum.PopupScreen, new PopupScreenProperties(PopupNameEnum.SpotDetailsPopup, new SpotDetailsPopupProperties(spotVO, false))));
                }
                else
                {
                    soundService.PlaySfx(SoundId.UI_Locked);
                    showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter(L10N.GetTextId("OverlayText_OpenGiftFirst"), Color.red));
                }
            }
            else
            {
                soundService.PlaySfx(SoundId.UI_Locked);
                showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter(L10N.GetTextId("OverlayText_SpotIsLocked"), Color.red));
            }
        }

        public void ExecuteTutorial(SpotVO spotVO)
        {
            goToSpotSignal.Fire(spotVO);
            
            lessonService.NextLessonStep();
        }
        
    }
}
