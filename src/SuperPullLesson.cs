/*
 * Runs the super pull booster tutorial during a catch fight. Its start check matches the slowmo
 * lesson's, without the level-3 and hit-count rules. Once started, catch fight start, closing the
 * catch mode popup and using the super pull booster each move it through introduction, catch
 * start, booster grant, booster done and finish. The booster step pauses the fight and grants one
 * unlocked booster; the next step unpauses, and the last step unsubscribes and raises
 * LessonFinished.
 */
namespace Briletec {
   using System;
   using Zenject;

   public class SuperPullLesson : AbstractLesson, ILesson {
      [Inject] private BoosterService boosterService;
      [Inject] private UseBoosterSignal useBoosterSignal;
      [Inject] private GameplayModel gameplayModel;
      [Inject] private CatchFightStartedSignal catchFightStartedSignal;
      [Inject] private PauseCatchFightSignal pauseCatchFightSignal;
      [Inject] private PopupWasClosedSignal popupWasClosedSignal;
      [Inject] private PlayerService playerService;

      public event Action<ILesson> LessonFinished;

      public LessonType LessonType {
         get { return LessonType.BOOSTER_SUPERPULL; }
      }

      /// <summary>
      /// Needs a running catch fight and a locked super pull booster, and level 4 or higher then
      /// qualifies at once. Below that, the player must have lost exactly once, on a fight not
      /// flagged IsImpossibleWhenHard, with difficulty at least 0.2. Example: level 2, one loss and
      /// difficulty 0.15 gives false; difficulty 0.2 gives true.
      /// </summary>
      public override bool CanBeActivated()
      {
         if (gameplayModel.CatchFight == null) {
            return false;
         }

         if (boosterService.GetBooster(BoosterType.SUPERPULL).IsUnocked) {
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

         return true;
      }

      public void StartLesson()
      {
         useBoosterSignal.Listen(OnUseBooster);
         catchFightStartedSignal.Listen(OnCatchFightStarted);
         popupWasClosedSignal.Listen(OnPopupWasClosed);

         ChangeLessonStep(LessonStep.SUPERPULL_INTRODUCTION);
      }

      private void OnPopupWasClosed(PopupWasClosedSignal.Parameter parameter)
      {
         // Compares against the enum name as text, since the signal carries the view name as a
         // string.
         if (parameter.ViewName == PopupNameEnum.CatchModePopup.ToString()) {
            NextLessonStep();
         }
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
         switch (parameter.BoosterType) {
            // Other booster types leave the step unchanged.
            case BoosterType.SUPERPULL:
               NextLessonStep();
               break;
         }
      }

      private void OnCatchFightStarted()
      {
         NextLessonStep();
      }

      protected override void OnLessonStepChanged()
      {
         switch (CurrentLessonStep) {
            case LessonStep.SUPERPULL_INTRODUCTION:
               ShowTutorialPanel();
               break;
            case LessonStep.SUPERPULL_ACTIVATE_BOOSTER:
               // The fight stays paused until SUPERPULL_ACTIVATE_BOOSTER_DONE fires the matching
               // unpause.
               pauseCatchFightSignal.Fire(new PauseCatchFightSignal.Parameter(true));
               boosterService.AddBooster(BoosterType.SUPERPULL, 1);
               boosterService.UnlockBooster(BoosterType.SUPERPULL);
               ShowTutorialPanel();
               break;
            case LessonStep.SUPERPULL_ACTIVATE_BOOSTER_DONE:
               pauseCatchFightSignal.Fire(new PauseCatchFightSignal.Parameter(false));
               break;
            case LessonStep.SUPERPULL_DONE:
               EndLesson();
               break;
         }
      }

      public void NextLessonStep()
      {
         // The handlers call this without checking the step, so each trigger moves one step on;
         // SUPERPULL_DONE has no successor.
         switch (CurrentLessonStep) {
            case LessonStep.SUPERPULL_INTRODUCTION:
               ChangeLessonStep(LessonStep.SUPERPULL_START_CATCH);
               break;
            case LessonStep.SUPERPULL_START_CATCH:
               ChangeLessonStep(LessonStep.SUPERPULL_ACTIVATE_BOOSTER);
               break;
            case LessonStep.SUPERPULL_ACTIVATE_BOOSTER:
               ChangeLessonStep(LessonStep.SUPERPULL_ACTIVATE_BOOSTER_DONE);
               break;
            case LessonStep.SUPERPULL_ACTIVATE_BOOSTER_DONE:
               ChangeLessonStep(LessonStep.SUPERPULL_DONE);
               break;
         }
      }
   }
}
