/*
 * Teaches fish upgrading in four steps: open the aquarium screen, open a fish's info popup,
 * perform a successful upgrade, and see a completion panel. StartLesson subscribes to the upgrade
 * result, screen and popup signals. Each handler advances only when the current step expects that
 * event, every step shows a tutorial panel, and leaving the last step unsubscribes and raises
 * LessonFinished.
 */
namespace Briletec {
   using System;
   using Zenject;

   public class UpgradeFishLesson : AbstractLesson, ILesson {
      [Inject] private UpgradeFishCardResultSignal upgradeFishCardResultSignal;
      [Inject] private OpenScreenSignal openScreenSignal;
      [Inject] private OpenPopupSignal openPopupSignal;

      public event Action<ILesson> LessonFinished;

      public LessonType LessonType {
         get { return LessonType.UPGRADE_FISH; }
      }

      public void StartLesson()
      {
         upgradeFishCardResultSignal.Listen(OnUpgradeFishCardResult);
         openScreenSignal.Listen(OnOpenScreen);
         openPopupSignal.Listen(OnOpenPopup);

         ChangeLessonStep(LessonStep.UPGRADE_FISH_OPEN_AQUARIUM);
      }

      public void EndLesson()
      {
         upgradeFishCardResultSignal.Unlisten(OnUpgradeFishCardResult);
         openScreenSignal.Unlisten(OnOpenScreen);
         openPopupSignal.Unlisten(OnOpenPopup);

         // Raised last, so LessonService's follow-up runs after the subscriptions are removed.
         LessonFinished.NullSafeInvoke(this);
      }

      private void OnUpgradeFishCardResult(UpgradeFishCardResultSignal.Parameter parameter)
      {
         // A failed upgrade is ignored, and the lesson stays on UPGRADE_FISH_UPGRADE.
         if (!parameter.Success) {
            return;
         }
         switch (CurrentLessonStep) {
            case LessonStep.UPGRADE_FISH_UPGRADE:
               NextLessonStep();
               break;
         }
      }

      private void OnOpenPopup(OpenPopupSignal.Parameter parameter)
      {
         switch (CurrentLessonStep) {
            case LessonStep.UPGRADE_FISH_OPEN_FISH_DETAILS:
               // Only FishInfoPopup counts; other popups opened in this step are ignored.
               if (parameter.PopupNameEnum == PopupNameEnum.FishInfoPopup) {
                  NextLessonStep();
               }
               break;
         }
      }

      private void OnOpenScreen(OpenScreenSignal.Parameter parameter)
      {
         switch (CurrentLessonStep) {
            case LessonStep.UPGRADE_FISH_OPEN_AQUARIUM:
               // Other screens leave the lesson on UPGRADE_FISH_OPEN_AQUARIUM.
               if (parameter.ScreenNameEnum == ScreenNameEnum.AquariumScreen) {
                  NextLessonStep();
               }
               break;
         }
      }

      protected override void OnLessonStepChanged()
      {
         switch (CurrentLessonStep) {
            case LessonStep.UPGRADE_FISH_OPEN_AQUARIUM:
            case LessonStep.UPGRADE_FISH_OPEN_FISH_DETAILS:
            case LessonStep.UPGRADE_FISH_UPGRADE:
            case LessonStep.UPGRADE_FISH_COMPLETE:
               ShowTutorialPanel();
               break;
         }
      }

      public void NextLessonStep()
      {
         switch (CurrentLessonStep) {
            case LessonStep.UPGRADE_FISH_OPEN_AQUARIUM:
               ChangeLessonStep(LessonStep.UPGRADE_FISH_OPEN_FISH_DETAILS);
               break;
            case LessonStep.UPGRADE_FISH_OPEN_FISH_DETAILS:
               ChangeLessonStep(LessonStep.UPGRADE_FISH_UPGRADE);
               break;
            case LessonStep.UPGRADE_FISH_UPGRADE:
               ChangeLessonStep(LessonStep.UPGRADE_FISH_COMPLETE);
               break;
            // No signal handler advances from UPGRADE_FISH_COMPLETE, so ending needs a direct call
            // such as LessonService.NextLessonStep; here EndLesson runs from this method rather
            // than from a final step change.
            case LessonStep.UPGRADE_FISH_COMPLETE:
               EndLesson();
               break;
         }
      }
   }
}
