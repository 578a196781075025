/*
 * Teaches the sonar booster on one particular spot. While it runs, the level generator binding is
 * swapped for SonarLessonLevelGenerator, and it is restored to LevelGenerator at the end. Opened
 * cells and use of the sonar booster move the lesson through start, introduction, booster grant
 * and finish, where EndLesson unsubscribes and raises LessonFinished.
 */
namespace Briletec {
   using System;
   using Zenject;

   public class SonarBoosterLesson : AbstractLesson, ILesson {
      [Inject] private BoosterService boosterService;
      [Inject] private UseBoosterSignal useBoosterSignal;
      [Inject] private CellOpenedSignal cellOpenedSignal;
      [Inject] private GameplayModel gameplayModel;

      public event Action<ILesson> LessonFinished;

      public LessonType LessonType {
         get { return LessonType.BOOSTER_SONAR; }
      }

      public override bool CanBeActivated()
      {
         var spotVo = gameplayModel.ActiveSpotVO;
         // Only the spot whose definition id is 101 qualifies, and only from its third play on:
         // PlayCounter 3 passes, 2 fails.
         if (spotVo == null || spotVo.Definition.Id != 101) {
            return false;
         }

         if (spotVo.PlayCounter <= 2) {
            return false;
         }

         return true;
      }

      public void StartLesson()
      {
         // Rebind replaces the container's ILevelGenerator binding, so levels resolved during the
         // lesson come from the lesson generator.
         diContainer.Rebind<ILevelGenerator>().To<SonarLessonLevelGenerator>().AsSingle();

         cellOpenedSignal.Listen(SonarOnCellOpened);
         useBoosterSignal.Listen(OnUseBooster);

         ChangeLessonStep(LessonStep.SONAR_START);
      }

      public void EndLesson()
      {
         diContainer.Rebind<ILevelGenerator>().To<LevelGenerator>().AsSingle();

         cellOpenedSignal.Unlisten(SonarOnCellOpened);
         useBoosterSignal.Unlisten(OnUseBooster);

         LessonFinished.NullSafeInvoke(this);
      }

      private void OnUseBooster(UseBoosterSignal.Parameter parameter)
      {
         switch (parameter.BoosterType) {
            case BoosterType.SONAR:
               NextLessonStep();
               break;
         }
      }

      private void SonarOnCellOpened(CellOpenedSignal.Parameter parameter)
      {
         // Every opened cell advances regardless of step: the first one leaves SONAR_START, and
         // the next one reaches the booster step.
         NextLessonStep();
      }

      protected override void OnLessonStepChanged()
      {
         switch (CurrentLessonStep) {
            case LessonStep.SONAR_INTRODUCTION:
               ShowTutorialPanel();
               break;
            case LessonStep.SONAR_ACTIVATE_BOOSTER:
               // Grants one sonar booster and unlocks it, so it can be used while the panel
               // explains it.
               boosterService.AddBooster(BoosterType.SONAR, 1);
               boosterService.UnlockBooster(BoosterType.SONAR);
               ShowTutorialPanel();
               break;
            case LessonStep.SONAR_FINISHED:
               EndLesson();
               break;
         }
      }

      public void NextLessonStep()
      {
         // SONAR_FINISHED has no successor, so later triggers do nothing.
         switch (CurrentLessonStep) {
            case LessonStep.SONAR_START:
               ChangeLessonStep(LessonStep.SONAR_INTRODUCTION);
               break;
            case LessonStep.SONAR_INTRODUCTION:
               ChangeLessonStep(LessonStep.SONAR_ACTIVATE_BOOSTER);
               break;
            case LessonStep.SONAR_ACTIVATE_BOOSTER:
               ChangeLessonStep(LessonStep.SONAR_FINISHED);
               break;
         }
      }
   }
}
