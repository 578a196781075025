/*
 * Runs the slow-motion booster tutorial during a catch fight. CanBeActivated decides when it may
 * start; the lesson then steps through introduction, catch start, booster grant and use, and
 * finish. Three signals drive the steps: catch fight started, the catch mode popup closing and the
 * slowmo booster being used, and each simply moves to the next step. Step side effects pause the
 * fight and hand out one unlocked booster, and the final step unsubscribes and raises
 * LessonFinished.
 */
namespace Briletec {
   using System;
   using Zenject;

   public class SlowmoLesson : AbstractLesson, ILesson {
      [Inject] private BoosterService boosterService;
      [Inject] private UseBoosterSignal useBoosterSignal;
      [Inject] private GameplayModel gameplayModel;
      [Inject] private CatchFightStartedSignal catchFightStartedSignal;
      [Inject] private PauseCatchFightSignal pauseCatchFightSignal;
      [Inject] private PopupWasClosedSignal popupWasClosedSignal;
      [Inject] private PlayerService playerService;

      public event Action<ILesson> LessonFinished;

      public LessonType LessonType {
         get { return LessonType.BOOSTER_SLOWMO; }
      }

      /// <summary>
      /// Needs a running catch fight and a still-locked slowmo booster, and level 4 or higher is
      /// then enough. Otherwise the player must have lost exactly once, on a fight not flagged
      /// IsImpossibleWhenHard, with difficulty at least 0.2. Level 3 passes at that point, while
      /// lower levels also need no perfect hits and at least one medium hit. Example: level 2, one
      /// loss, difficulty 0.3, zero perfect and two medium hits gives true; one perfect hit gives
      /// false.
      /// </summary>
      public override bool CanBeActivated()
      {
         if (gameplayModel.CatchFight == null) {
            return false;
         }

         // Once the booster is unlocked, this lesson never qualifies again.
         if (boosterService.GetBooster(BoosterType.SLOWMO).IsUnocked) {
            return false;
         }
         
         if (playerService.PlayerLevel >= 4) {
            return true;
         }

         if (gameplayModel.LostCounter != 1) {
            return false;
         }

         if (gameplayModel.CatchFight.IsImpossibleWhenHard) {
            return false;
         }

         if (gameplayModel.CatchFight.FightDifficulty < 0.2f) {
            return false;
         }

         if (playerService.PlayerLevel >= 3) {
            return true;
         }

         if (gameplayModel.CatchFight.HitCountPerfect > 0) {
            return false;
         }

         if (gameplayModel.CatchFight.HitCountMedium == 0) {
            return false;
         }

         return true;
      }

      public void StartLesson()
      {
         useBoosterSignal.Listen(OnUseBooster);
         catchFightStartedSignal.Listen(OnCatchFightStarted);
         popupWasClosedSignal.Listen(OnPopupWasClosed);

         ChangeLessonStep(LessonStep.SLOWMO_INTRODUCTION);
      }

      public void EndLesson()
      {
         useBoosterSignal.Unlisten(OnUseBooster);
         catchFightStartedSignal.Unlisten(OnCatchFightStarted);
         popupWasClosedSignal.Unlisten(OnPopupWasClosed);

         LessonFinished.NullSafeInvoke(this);
      }

      private void OnUseBooster(UseBoosterSignal.Parameter parameter)
      {
         // Only the slowmo booster advances the lesson; other boosters are ignored.
         switch (parameter.BoosterType) {
            case BoosterType.SLOWMO:
               NextLessonStep();
               break;
         }
      }

      private void OnCatchFightStarted()
      {
         NextLessonStep();
      }

      private void OnPopupWasClosed(PopupWasClosedSignal.Parameter parameter)
      {
         if (parameter.ViewName == PopupNameEnum.CatchModePopup.ToString()) {
            NextLessonStep();
         }
      }

      protected override void OnLessonStepChanged()
      {
         switch (CurrentLessonStep) {
            case LessonStep.SLOWMO_INTRODUCTION:
               ShowTutorialPanel();
               break;
            case LessonStep.SLOWMO_ACTIVATE_BOOSTER:
               // Pauses the fight while the panel explains the booster; the pause is lifted at
               // SLOWMO_ACTIVATE_BOOSTER_DONE.
               pauseCatchFightSignal.Fire(new PauseCatchFightSignal.Parameter(true));
               boosterService.AddBooster(BoosterType.SLOWMO, 1);
               boosterService.UnlockBooster(BoosterType.SLOWMO);
               ShowTutorialPanel();
               break;
            case LessonStep.SLOWMO_ACTIVATE_BOOSTER_DONE:
               pauseCatchFightSignal.Fire(new PauseCatchFightSignal.Parameter(false));
               break;
            case LessonStep.SLOWMO_DONE:
               EndLesson();
               break;
         }
      }

      public void NextLessonStep()
      {
         // Each trigger advances from whatever step is current, since the handlers do not check
         // the step; SLOWMO_DONE has no successor, so further calls do nothing.
         switch (CurrentLessonStep) {
            case LessonStep.SLOWMO_INTRODUCTION:
               ChangeLessonStep(LessonStep.SLOWMO_START_CATCH);
               break;
            case LessonStep.SLOWMO_START_CATCH:
               ChangeLessonStep(LessonStep.SLOWMO_ACTIVATE_BOOSTER);
               break;
            case LessonStep.SLOWMO_ACTIVATE_BOOSTER:
               ChangeLessonStep(LessonStep.SLOWMO_ACTIVATE_BOOSTER_DONE);
               break;
            case LessonStep.SLOWMO_ACTIVATE_BOOSTER_DONE:
               ChangeLessonStep(LessonStep.SLOWMO_DONE);
               break;
         }
      }
   }
}
