/*
 * Guides the player through the third spot. A lesson level generator is bound and the spot is
 * closed, then the player is led through opening, casting, free play until a fish is revealed,
 * selecting and catching a boss fish, and a win panel. Signals for cast start, level generation,
 * catch mode start and fish reveal each advance only in their expected step. Catch results advance
 * on success and otherwise show the panel again. EndLesson restores LevelGenerator, unsubscribes,
 * closes the spot again and raises LessonFinished.
 */
namespace Briletec {
   using System;
   using Zenject;

   public class ThirdSpotLesson : AbstractLesson, ILesson {
      [Inject] private CloseSpotSignal closeSpotSignal;
      [Inject] private StartCastMiniGameSignal startCastMiniGameSignal;
      [Inject] private GenerateLevelResultSignal generateLevelResultSignal;
      [Inject] private StartCatchModeSignal startCatchModeSignal;
      [Inject] private CatchFishResultSignal catchFishResultSignal;
      [Inject] private LevelItemRevealedSignal levelItemRevealedSignal;

      public event Action<ILesson> LessonFinished;

      public LessonType LessonType {
         get { return LessonType.THIRD_SPOT; }
      }

      public void StartLesson()
      {
         // Levels generated while the lesson runs come from ThirdSpotLessonLevelGenerator;
         // EndLesson rebinds LevelGenerator.
         diContainer.Rebind<ILevelGenerator>().To<ThirdSpotLessonLevelGenerator>().AsSingle();

         startCastMiniGameSignal.Listen(OnStartCastMinigame);
         generateLevelResultSignal.Listen(OnGenerateLevel);
         startCatchModeSignal.Listen(OnStartCatchMode);
         catchFishResultSignal.Listen(OnCatchFishResult);
         levelItemRevealedSignal.Listen(OnLevelItemRevealed);

         closeSpotSignal.Fire();

         ChangeLessonStep(LessonStep.THIRD_SPOT_OPEN);
      }

      public void EndLesson()
      {
         diContainer.Rebind<ILevelGenerator>().To<LevelGenerator>().AsSingle();

         startCastMiniGameSignal.Unlisten(OnStartCastMinigame);
         generateLevelResultSignal.Unlisten(OnGenerateLevel);
         startCatchModeSignal.Unlisten(OnStartCatchMode);
         catchFishResultSignal.Unlisten(OnCatchFishResult);
         levelItemRevealedSignal.Unlisten(OnLevelItemRevealed);

         // Closes the spot again after cleanup and before LessonFinished lets LessonService start
         // another lesson.
         closeSpotSignal.Fire();

         LessonFinished.NullSafeInvoke(this);
      }

      private void OnLevelItemRevealed(ILevelItem levelItem)
      {
         switch (CurrentLessonStep) {
            case LessonStep.THIRD_SPOT_FREE_PLAY_1:
               if (levelItem is FishLevelItem) {
                  // Stores the first revealed fish tile on the shared LessonService, where it can
                  // be read through TilePosToHighlight; non-fish items keep free play going.
                  lessonService.TilePosToHighlight = levelItem.Pos;
                  NextLessonStep();
               }
               break;

         }
      }

      private void OnGenerateLevel(GeneratedLevel generatedLevel)
      {
         switch (CurrentLessonStep) {
            case LessonStep.THIRD_SPOT_CAST:
               NextLessonStep();
               break;
         }
      }

      private void OnStartCastMinigame()
      {
         switch (CurrentLessonStep) {
            case LessonStep.THIRD_SPOT_START:
               NextLessonStep();
               break;
         }
      }

      private void OnStartCatchMode(FishLevelItem fishLevelItem)
      {
         switch (CurrentLessonStep) {
            // Starting catch mode on any fish counts as the boss fish selection.
            case LessonStep.THIRD_SPOT_BOSSFISH_SELECT:
               NextLessonStep();
               break;
         }
      }

      private void OnCatchFishResult(CatchFishResultSignal.CatchFishResultVO catchFishResultVO)
      {
         // This handler does not check the step, so any successful catch result advances; a failed
         // one closes TutorialCharOverlay and shows the current step's panel again.
         if (catchFishResultVO.Success) {
            NextLessonStep();
         } else {
            closeOverlaySignal.Fire(new CloseOverlaySignal.Parameter(OverlayNameEnum.TutorialCharOverlay));
            ShowTutorialPanel();
         }
      }

      protected override void OnLessonStepChanged()
      {
         switch (CurrentLessonStep) {
            case LessonStep.THIRD_SPOT_OPEN:
            case LessonStep.THIRD_SPOT_START:
            case LessonStep.THIRD_SPOT_CAST:
               ShowTutorialPanel();
               break;
            case LessonStep.THIRD_SPOT_FREE_PLAY_1:
               // Opens TutorialGameplayBlockerOverlay instead of a tutorial panel for the free
               // play step.
               openOverlaySignal.Fire(new OpenOverlaySignal.Parameter(OverlayNameEnum.TutorialGameplayBlockerOverlay));
               break;
            case LessonStep.THIRD_SPOT_BOSSFISH_SELECT:
            case LessonStep.THIRD_SPOT_BOSSFISH_CATCH:
            case LessonStep.THIRD_SPOT_BOSSFISH_WON:
               ShowTutorialPanel();
               break;
            case LessonStep.THIRD_SPOT_DONE:
               EndLesson();
               break;
         }
      }

      public void NextLessonStep()
      {
         // No handler advances from THIRD_SPOT_OPEN or THIRD_SPOT_BOSSFISH_WON; those steps move
         // on only through a direct NextLessonStep call. THIRD_SPOT_DONE then runs EndLesson from
         // OnLessonStepChanged.
         switch (CurrentLessonStep) {
            case LessonStep.THIRD_SPOT_OPEN:
               ChangeLessonStep(LessonStep.THIRD_SPOT_START);
               break;
            case LessonStep.THIRD_SPOT_START:
               ChangeLessonStep(LessonStep.THIRD_SPOT_CAST);
               break;
            case LessonStep.THIRD_SPOT_CAST:
               ChangeLessonStep(LessonStep.THIRD_SPOT_FREE_PLAY_1);
               break;
            case LessonStep.THIRD_SPOT_FREE_PLAY_1:
               ChangeLessonStep(LessonStep.THIRD_SPOT_BOSSFISH_SELECT);
               break;
            case LessonStep.THIRD_SPOT_BOSSFISH_SELECT:
               ChangeLessonStep(LessonStep.THIRD_SPOT_BOSSFISH_CATCH);
               break;
            case LessonStep.THIRD_SPOT_BOSSFISH_CATCH:
               ChangeLessonStep(LessonStep.THIRD_SPOT_BOSSFISH_WON);
               break;
            case LessonStep.THIRD_SPOT_BOSSFISH_WON:
               ChangeLessonStep(LessonStep.THIRD_SPOT_DONE);
               break;
         }
      }
   }
}
