/*
 * Walks the player through the tackle box: open its screen, view rod details, view ring details,
 * upgrade rings and a closing panel. StartLesson subscribes to screen, popup and equipment-upgrade
 * signals, closes the current spot and sets the first step. Each handler advances only when the
 * current step expects that particular screen, popup or successful upgrade, and every step shows a
 * tutorial panel.
 */
namespace Briletec {
   using System;
   using Zenject;

   public class TackleBoxLesson : AbstractLesson, ILesson {
      [Inject] private CloseSpotSignal closeSpotSignal;
      [Inject] private OpenScreenSignal openScreenSignal;
      [Inject] private OpenPopupSignal openPopupSignal;
      [Inject] private UpgradeEquipmentCardResultSignal equipmentCardResultSignal;

      public event Action<ILesson> LessonFinished;

      public LessonType LessonType {
         get { return LessonType.TACKLE_BOX; }
      }

      public void StartLesson()
      {
         openScreenSignal.Listen(OnOpenScreen);
         openPopupSignal.Listen(OnOpenPopup);
         equipmentCardResultSignal.Listen(OnUpgradeEquipmentCardResult);

         closeSpotSignal.Fire();

         ChangeLessonStep(LessonStep.TACKLE_BOX_OPEN);
      }

      public void EndLesson()
      {
         openScreenSignal.Unlisten(OnOpenScreen);
         openPopupSignal.Unlisten(OnOpenPopup);
         equipmentCardResultSignal.Unlisten(OnUpgradeEquipmentCardResult);

         // Raised last, so LessonService clears ActiveLesson and checks other lessons only after
         // these handlers are removed.
         LessonFinished.NullSafeInvoke(this);
      }

      private void OnOpenPopup(OpenPopupSignal.Parameter parameter)
      {
         // Ring details are the EquipmentPartInfoPopup and rod details the EquipmentTypeInfoPopup;
         // a popup opened in any other step is ignored.
         switch (CurrentLessonStep) {
            case LessonStep.TACKLE_BOX_OPEN_RING_DETAILS:
               if (parameter.PopupNameEnum == PopupNameEnum.EquipmentPartInfoPopup) {
                  NextLessonStep();
               }
               break;
            case LessonStep.TACKLE_BOX_OPEN_ROD_DETAILS:
               if (parameter.PopupNameEnum == PopupNameEnum.EquipmentTypeInfoPopup) {
                  NextLessonStep();
               }
               break;
         }
      }

      private void OnOpenScreen(OpenScreenSignal.Parameter parameter)
      {
         switch (CurrentLessonStep) {
            case LessonStep.TACKLE_BOX_OPEN:
               // Only the tackle box screen counts, and only in TACKLE_BOX_OPEN.
               if (parameter.ScreenNameEnum == ScreenNameEnum.TackleBoxScreen) {
                  NextLessonStep();
               }
               break;
         }
      }

      private void OnUpgradeEquipmentCardResult(UpgradeEquipmentCardResultSignal.Parameter parameter)
      {
         // A failed upgrade leaves the lesson on TACKLE_BOX_UPGRADE_RINGS.
         if (!parameter.Success) {
            return;
         }
         switch (CurrentLessonStep) {
            case LessonStep.TACKLE_BOX_UPGRADE_RINGS:
               NextLessonStep();
               break;
         }
      }

      protected override void OnLessonStepChanged()
      {
         // All five steps show a panel, and there are no other side effects.
         switch (CurrentLessonStep) {
            case LessonStep.TACKLE_BOX_OPEN:
            case LessonStep.TACKLE_BOX_OPEN_ROD_DETAILS:
            case LessonStep.TACKLE_BOX_OPEN_RING_DETAILS:
            case LessonStep.TACKLE_BOX_UPGRADE_RINGS:
            case LessonStep.TACKLE_BOX_UPGRADE_RINGS_COMPLETE:
               ShowTutorialPanel();
               break;
         }
      }

      public void NextLessonStep()
      {
         switch (CurrentLessonStep) {
            case LessonStep.TACKLE_BOX_OPEN:
               ChangeLessonStep(LessonStep.TACKLE_BOX_OPEN_ROD_DETAILS);
               break;
            case LessonStep.TACKLE_BOX_OPEN_ROD_DETAILS:
               ChangeLessonStep(LessonStep.TACKLE_BOX_OPEN_RING_DETAILS);
               break;
            case LessonStep.TACKLE_BOX_OPEN_RING_DETAILS:
               ChangeLessonStep(LessonStep.TACKLE_BOX_UPGRADE_RINGS);
               break;
            case LessonStep.TACKLE_BOX_UPGRADE_RINGS:
               ChangeLessonStep(LessonStep.TACKLE_BOX_UPGRADE_RINGS_COMPLETE);
               break;
            // No handler here advances from this step; it ends only through a direct
            // NextLessonStep call, such as LessonService.NextLessonStep, which then runs
            // EndLesson.
            case LessonStep.TACKLE_BOX_UPGRADE_RINGS_COMPLETE:
               EndLesson();
               break;
         }
      }
   }
}
