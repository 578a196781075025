/*
 * Routes the end of a catch fight. A success opens the success popup. A failure increments the
 * lost counter, rechecks lessons and branches on the current lesson step. During most tutorial
 * catch steps the failure becomes a failed-with-retry result and no popup opens. On the
 * second-spot boss step, a distance escape gets a retry while the lost counter is below 3. Past
 * that limit, or for any other failure kind, the catch signal fires and the lesson advances.
 * Outside these steps the fail popup opens.
 */
using Zenject;

namespace Briletec
{
    public class CatchModeResultHandler
    {
        [Inject]
        private LessonService lessonService;
        [Inject]
        private GameplayModel gameplayModel;
        [Inject]
        private OpenPopupSignal openPopupSignal;
        [Inject]
        private CatchFishSignal catchFishSignal;
        [Inject]
        private CatchFishResultSignal catchFishResultSignal;

        public void Execute(CatchModeResultSignal.Parameter parameter)
        {
            if (parameter.CatchFightResult == CatchFightResult.Success)
            {
                // OPEN SUCCESS POPUP
                openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.CatchSuccessfulPopup, new CatchSuccessfulPopupProperties(parameter.FishLevelItem)));
            }
            else
            {
                // Counted before the branch below, so the boss-step limit already includes this
                // loss.
                gameplayModel.LostCounter++;

                lessonService.CheckLessons();

                switch (lessonService.CurrentLessonStep)
                {
                    case LessonStep.SECOND_SPOT_FISH_1_CATCH:
                    case LessonStep.FIRST_SPOT_FISH_1_CATCH:
                    case LessonStep.FIRST_SPOT_FISH_2_CATCH:
                    case LessonStep.THIRD_SPOT_BOSSFISH_CATCH:
                    case LessonStep.SUPERPULL_INTRODUCTION:
                    case LessonStep.SLOWMO_INTRODUCTION:
                        
                        // Fires the result directly as failed with retry set, the same argument
                        // order CatchFishHandler uses, and opens no fail popup.
                        catchFishResultSignal.Fire(
                            new CatchFishResultSignal.CatchFishResultVO(parameter.FishLevelItem, false,
                                true));
                        break;
                    
                    case LessonStep.SECOND_SPOT_BOSSFISH_CATCH:

                        // Counting this loss, lost counter values 1 and 2 give a distance escape a
                        // retry; a value of 3 or more, or any other failure kind, takes the else
                        // branch.
                        if (parameter.CatchFightResult == CatchFightResult.ToFarAway && gameplayModel.LostCounter < 3)
                        {
                            catchFishResultSignal.Fire(
                                new CatchFishResultSignal.CatchFishResultVO(parameter.FishLevelItem, false,
                                    true));
                        }
                        else
                        {
                            // Fires the catch signal with both flags false, then moves the lesson
                            // to its next step.
                            catchFishSignal.Fire(new CatchFishSignal.Parameter(parameter.FishLevelItem,false,false));
                            lessonService.NextLessonStep();
                        }
                        break;
                        
                    default:
                    {
                        // OPEN FAIL POPUP
                        openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.CatchFailedPopup, new CatchFailedPopupProperties(parameter.FishLevelItem, parameter.CatchFightResult)));
                        break;
                    }
                }
            }
        }
    }
}
