/*
 * Reacts to the end of a level by blocking clicks first and then choosing a follow-up from the
 * LevelEndReason. Running out of turns opens the level end popup after half a second. The
 * exception is lesson step FIRST_SPOT_FREE_PLAY_3, where the spot is given up with a retry
 * instead. Running out of items or tiles shows a green overlay message at once and gives up the
 * spot one second later. Each delay is an otherwise empty DOTween sequence whose OnComplete fires
 * the signal.
 */
using UnityEngine;
using DG.Tweening;
using Zenject;

namespace Briletec {
    public class EndLevelHandler {

        [Inject]
        LessonService lessonService;

        [Inject]
        GiveUpSpotSignal giveUpSpotSignal;

        [Inject]
        OpenPopupSignal openPopupSignal;

        [Inject]
        ShowOverlayTextSignal showOverlayTextSignal;

        [Inject]
        EnableClickBlockerSignal enableClickBlockerSignal;

        public void Execute(EndLevelSignal.Parameter parameter) {

            // The click blocker goes up before any branch runs, so taps made during the delays
            // below cannot reach the board. A reason with no case here still gets only this step.
            enableClickBlockerSignal.Fire(new EnableClickBlockerSignal.ClickBlockerProperties(true, 0f, false));

            switch (parameter.LevelEndReason) {

                case LevelEndReason.OUT_OF_TURNS:

                    LessonStep currentTutorial = lessonService.CurrentLessonStep;

                    // In this lesson step the popup is skipped, and the level goes straight to
                    // giving up the spot with RetrySpot set to true.
                    if(currentTutorial == LessonStep.FIRST_SPOT_FREE_PLAY_3) {
                        DOTween.Sequence().AppendInterval(0.5f).OnComplete(() =>
                       giveUpSpotSignal.Fire(new GiveUpSpotSignal.Parameter(true)));
                    } else {
                        // The lambda captures parameter, so the popup is built with the same
                        // LevelEndReason once the 0.5 second interval has finished.
                        DOTween.Sequence().PrependInterval(0.5f).OnComplete(() =>
                        openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.LevelEndPopup, new LevelEndPopupProperties(parameter.LevelEndReason))));
                    }
                    break;

                case LevelEndReason.NO_MORE_ITEMS:
                    showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter(L10N.GetTextId("OverlayText_NoMoreItems"), Color.green));
                    // The overlay text is shown immediately, and the give-up fires after a 1.0
                    // second interval.
                    DOTween.Sequence().PrependInterval(1.0f).OnComplete(() =>
                    giveUpSpotSignal.Fire(new GiveUpSpotSignal.Parameter(true)));
                    break;

                case LevelEndReason.NO_MORE_TILES:
                    showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter(L10N.GetTextId("OverlayText_NoMovesPossible"), Color.green));
                    DOTween.Sequence().PrependInterval(1.0f).OnComplete(() =>
                    giveUpSpotSignal.Fire(new GiveUpSpotSignal.Parameter(true)));
                    break;
            }
        }
    }
}
