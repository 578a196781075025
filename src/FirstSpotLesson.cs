/*
 * Drives the first fishing-spot lesson through a fixed chain of LessonStep values, from
 * FIRST_SPOT_INTRODUCTION to FIRST_SPOT_DONE. StartLesson rebinds ILevelGenerator to
 * FirstSpotLessonLevelGenerator, subscribes eight gameplay signals, closes any open spot and
 * centers spot 100. Every handler except OnCatchFishResult calls NextLessonStep only when the
 * current step is the one its event completes, so out-of-turn events are ignored.
 * OnLessonStepChanged shows the tutorial panel for most steps. Advancing from FIRST_SPOT_DONE ends
 * the lesson, restoring the default generator and removing the subscriptions.
 */
using DG.Tweening;
using UnityEngine;
using Zenject;
using Random = UnityEngine.Random;

namespace Briletec {
    public class FirstSpotLesson : AbstractLesson, ILesson {

        [Inject]    private CloseSpotSignal closeSpotSignal;
        [Inject]    private CenterSpotSignal centerSpotSignal;
        [Inject]    private CellOpenedSignal cellOpenedSignal;
        [Inject]    private StartCastMiniGameSignal startCastMiniGameSignal;
        [Inject]    private StartCatchModeSignal startCatchModeSignal;
        [Inject]    private CatchFishResultSignal catchFishResultSignal;
        [Inject]    private InitSpotSignal initSpotSignal;
        [Inject]    private LevelItemRevealedSignal levelItemRevealedSignal;
        [Inject]    private GenerateLevelResultSignal generateLevelResultSignal;
        [Inject]    private OpenPopupSignal  openPopupSignal;

        public LessonType LessonType {
            get {
                return LessonType.FIRST_SPOT;
            }
        }

        public event System.Action<ILesson> LessonFinished;

        public void StartLesson() {

            diContainer.Rebind<ILevelGenerator>().To<FirstSpotLessonLevelGenerator>().AsSingle();

            // Each Listen here is paired with an Unlisten in EndLesson; a new handler needs both
            // so it stops reacting once the lesson is over.
            cellOpenedSignal.Listen( OnCellOpend );
            startCastMiniGameSignal.Listen( OnStartCastMinigame );
            startCatchModeSignal.Listen( OnStartCatchMode );
            catchFishResultSignal.Listen( OnCatchFishResult );
            initSpotSignal.Listen( OnInitSpot );
            levelItemRevealedSignal.Listen( OnLevelItemRevealed );
            generateLevelResultSignal.Listen( OnGenerateLevel );
            openPopupSignal.Listen( OnOpenPopup );

            // Both spot signals fire before the first step is entered, so the lesson begins with
            // spot 100 centered.
            closeSpotSignal.Fire();
            centerSpotSignal.Fire( new CenterSpotSignal.Parameter( 100 ) );

            ChangeLessonStep( LessonStep.FIRST_SPOT_INTRODUCTION );
        }

        /// <summary>
        /// Called from NextLessonStep at FIRST_SPOT_DONE. It undoes StartLesson and fires
        /// closeSpotSignal again, and only then raises LessonFinished, so listeners run with the
        /// default generator already bound.
        /// </summary>
        public void EndLesson() {
            diContainer.Rebind<ILevelGenerator>().To<LevelGenerator>().AsSingle();

            cellOpenedSignal.Unlisten( OnCellOpend );
            startCastMiniGameSignal.Unlisten( OnStartCastMinigame );
            startCatchModeSignal.Unlisten( OnStartCatchMode );
            catchFishResultSignal.Unlisten( OnCatchFishResult );
            initSpotSignal.Unlisten( OnInitSpot );
            levelItemRevealedSignal.Unlisten( OnLevelItemRevealed );
            generateLevelResultSignal.Unlisten( OnGenerateLevel );
            openPopupSignal.Unlisten( OnOpenPopup );

            closeSpotSignal.Fire();

            LessonFinished?.Invoke( this );
        }

        /// <summary>
        /// Only CatchSuccessfulPopup counts, and only at the two catch steps; other popups, and
        /// this popup at any other step, are ignored.
        /// </summary>
        private void OnOpenPopup( OpenPopupSignal.Parameter parameter ) {
            switch ( CurrentLessonStep ) {
                case LessonStep.FIRST_SPOT_FISH_1_CATCH:
                case LessonStep.FIRST_SPOT_FISH_2_CATCH:
                    if( parameter.PopupNameEnum == PopupNameEnum.CatchSuccessfulPopup ) {
                        NextLessonStep();
                    }
                    break;
            }
        }

        /// <summary>
        /// The generated level itself is not used; its arrival during FIRST_SPOT_CAST moves the
        /// lesson to FIRST_SPOT_CAST_DONE, and results at other steps are ignored.
        /// </summary>
        private void OnGenerateLevel( GeneratedLevel generatedLevel ) {

            switch ( CurrentLessonStep ) {
                case LessonStep.FIRST_SPOT_CAST:
                    NextLessonStep();
                    break;
            }
        }

        private void OnCellOpend( CellOpenedSignal.Parameter parameter ) {

            switch ( CurrentLessonStep ) {

                case LessonStep.FIRST_SPOT_CAST_DONE:
                    // Picks a random tile adjacent to the opened cell for the next step to
                    // highlight. The integer Random.Range excludes its upper bound, so the index
                    // runs from 0 to Count-1, and the list must hold at least one tile.
                    lessonService.TilePosToHighlight = parameter.AdjacentInteractableTiles[ Random.Range( 0, parameter.AdjacentInteractableTiles.Count ) ];
                    NextLessonStep();
                    break;

                case LessonStep.FIRST_SPOT_TAP:
                    NextLessonStep();
                    break;
            }

        }

        private void OnStartCastMinigame() {
            switch ( CurrentLessonStep ) {
                case LessonStep.FIRST_SPOT_START:
                    NextLessonStep();
                    break;
            }
        }

        private void OnStartCatchMode( FishLevelItem fishLevelItem ) {
            switch( CurrentLessonStep ) {
                case LessonStep.FIRST_SPOT_FISH_1_SELECT:
                case LessonStep.FIRST_SPOT_FISH_2_SELECT:
                    NextLessonStep();
                    break;
            }
        }

        /// <summary>
        /// This handler is not gated by step: a success advances from whatever step is current. A
        /// failure closes the tutorial character overlay and shows the current step's panel again,
        /// leaving the step unchanged.
        /// </summary>
        private void OnCatchFishResult( CatchFishResultSignal.CatchFishResultVO catchFishResultVO ) {
            if ( catchFishResultVO.Success ) {
                NextLessonStep();
            } else {
                closeOverlaySignal.Fire( new CloseOverlaySignal.Parameter( OverlayNameEnum.TutorialCharOverlay ) );
                ShowTutorialPanel();
            }
        }

        /// <summary>
        /// A spot initialising during FIRST_SPOT_FREE_PLAY_3 is what moves the lesson to
        /// FIRST_SPOT_DONE.
        /// </summary>
        private void OnInitSpot() {

            switch ( CurrentLessonStep ) {
                case LessonStep.FIRST_SPOT_FREE_PLAY_3:
                    NextLessonStep();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// In either free-play step, the first revealed fish has its position stored as the tile to
        /// highlight, and the lesson advances to the matching fish-select step; non-fish items are
        /// ignored. For example, FREE_PLAY_2 plus a revealed fish becomes FISH_2_SELECT.
        /// </summary>
        private void OnLevelItemRevealed( ILevelItem levelItem ) {

            switch ( CurrentLessonStep ) {

                case LessonStep.FIRST_SPOT_FREE_PLAY_1:
                case LessonStep.FIRST_SPOT_FREE_PLAY_2:
                    if ( levelItem is FishLevelItem ) {
                        lessonService.TilePosToHighlight = levelItem.Pos;
                        NextLessonStep();
                    }
                    break;

            }

        }

        /// <summary>
        /// CAST_DONE, FREE_PLAY_1 and FISH_2_RESULT have no panel, so entering them shows nothing
        /// new. Every other step calls ShowTutorialPanel, and DONE does not end the lesson here.
        /// </summary>
        protected override void OnLessonStepChanged() {

            switch( CurrentLessonStep ) {

                case LessonStep.FIRST_SPOT_INTRODUCTION:
                case LessonStep.FIRST_SPOT_OPEN:
                case LessonStep.FIRST_SPOT_START:
                    ShowTutorialPanel();
                    break;

                case LessonStep.FIRST_SPOT_CAST:
                    ShowTutorialPanel();
                    break;

                case LessonStep.FIRST_SPOT_TAP:
                    ShowTutorialPanel();
                    break;

                case LessonStep.FIRST_SPOT_FREE_PLAY_1:
                    break;

                case LessonStep.FIRST_SPOT_FREE_PLAY_2:
                case LessonStep.FIRST_SPOT_FREE_PLAY_3:
                    ShowTutorialPanel();
                    break;

                case LessonStep.FIRST_SPOT_FISH_1_SELECT:
                case LessonStep.FIRST_SPOT_FISH_1_CATCH:
                case LessonStep.FIRST_SPOT_FISH_1_RESULT:
                    ShowTutorialPanel();
                    break;

                case LessonStep.FIRST_SPOT_FISH_2_SELECT:
                case LessonStep.FIRST_SPOT_FISH_2_CATCH:
                    ShowTutorialPanel();
                    break;

                case LessonStep.FIRST_SPOT_DONE:
                    ShowTutorialPanel();
                    break;
            }
        }

        /// <summary>
        /// Public, so callers outside this class can advance steps that no handler here waits for,
        /// such as INTRODUCTION, OPEN and DONE.
        /// </summary>
        public void NextLessonStep() {

            switch( CurrentLessonStep ) {

                case LessonStep.FIRST_SPOT_INTRODUCTION:
                    ChangeLessonStep( LessonStep.FIRST_SPOT_OPEN );
                    break;

                case LessonStep.FIRST_SPOT_OPEN:
                    ChangeLessonStep( LessonStep.FIRST_SPOT_START );
                    break;

                case LessonStep.FIRST_SPOT_START:
                    ChangeLessonStep( LessonStep.FIRST_SPOT_CAST );
                    break;

                case LessonStep.FIRST_SPOT_CAST:
                    ChangeLessonStep( LessonStep.FIRST_SPOT_CAST_DONE );
                    break;

                case LessonStep.FIRST_SPOT_CAST_DONE:
                    ChangeLessonStep( LessonStep.FIRST_SPOT_TAP );
                    break;

                case LessonStep.FIRST_SPOT_TAP:
                    ChangeLessonStep( LessonStep.FIRST_SPOT_FREE_PLAY_1 );
                    break;

                case LessonStep.FIRST_SPOT_FREE_PLAY_1:
                    ChangeLessonStep( LessonStep.FIRST_SPOT_FISH_1_SELECT );
                    break;

                case LessonStep.FIRST_SPOT_FISH_1_SELECT:
                    ChangeLessonStep( LessonStep.FIRST_SPOT_FISH_1_CATCH );
                    break;

                case LessonStep.FIRST_SPOT_FISH_1_CATCH:
                    ChangeLessonStep( LessonStep.FIRST_SPOT_FISH_1_RESULT );
                    break;

                case LessonStep.FIRST_SPOT_FISH_1_RESULT:
                    ChangeLessonStep( LessonStep.FIRST_SPOT_FREE_PLAY_2 );
                    break;

                case LessonStep.FIRST_SPOT_FREE_PLAY_2:
                    ChangeLessonStep( LessonStep.FIRST_SPOT_FISH_2_SELECT );
                    break;

                case LessonStep.FIRST_SPOT_FISH_2_SELECT:
                    ChangeLessonStep( LessonStep.FIRST_SPOT_FISH_2_CATCH );
                    break;

                case LessonStep.FIRST_SPOT_FISH_2_CATCH:
                    ChangeLessonStep( LessonStep.FIRST_SPOT_FISH_2_RESULT );
                    break;

                case LessonStep.FIRST_SPOT_FISH_2_RESULT:
                    ChangeLessonStep( LessonStep.FIRST_SPOT_FREE_PLAY_3 );
                    break;

                case LessonStep.FIRST_SPOT_FREE_PLAY_3:
                    ChangeLessonStep( LessonStep.FIRST_SPOT_DONE );
                    break;

                // DONE is the last step: advancing from it ends the lesson instead of changing the
                // step.
                case LessonStep.FIRST_SPOT_DONE:
                    EndLesson();
                    break;

            }
        }
    }
}
