/*
 * Drives the second-spot lesson from SECOND_SPOT_OPEN to SECOND_SPOT_DONE. The steps cover
 * casting, two free-play phases, a normal fish and a boss-fish catch, then the quest list, its
 * reward and a reward box. StartLesson swaps in SecondSpotLessonLevelGenerator, subscribes eight
 * signals and closes any open spot. Every handler except OnCatchFishResult advances only at the
 * step its event completes. OnLessonStepChanged shows the tutorial panel for most steps and opens
 * a gameplay-blocker overlay during free play; on SECOND_SPOT_DONE it calls EndLesson, which
 * restores LevelGenerator, drops the subscriptions and raises LessonFinished.
 */
using DG.Tweening;
using UnityEngine;
using Zenject;

namespace Briletec {
    public class SecondSpotLesson : AbstractLesson, ILesson {

        [Inject] private CloseSpotSignal closeSpotSignal;
        [Inject] private OpenGachaBoxSignal openGachaBoxSignal;
        [Inject] private StartCastMiniGameSignal startCastMiniGameSignal;
        [Inject] private GenerateLevelResultSignal generateLevelResultSignal;
        [Inject] private StartCatchModeSignal startCatchModeSignal;
        [Inject] private CatchFishResultSignal catchFishResultSignal;
        [Inject] private OpenPopupSignal openPopupSignal;
        [Inject] private LevelItemRevealedSignal levelItemRevealedSignal;
        [Inject] private PopupWasClosedSignal popupWasClosedSignal;

        public LessonType LessonType {
            get {
                return LessonType.SECOND_SPOT;
            }
        }

        public event System.Action<ILesson> LessonFinished;

        public void StartLesson() {

            // Bound before the first step, so levels generated while casting during the lesson
            // come from the lesson generator.
            diContainer.Rebind<ILevelGenerator>().To<SecondSpotLessonLevelGenerator>().AsSingle();

            openGachaBoxSignal.Listen( OnOpenGachaBox );
            startCastMiniGameSignal.Listen( OnStartCastMinigame );
            generateLevelResultSignal.Listen( OnGenerateLevel );
            startCatchModeSignal.Listen( OnStartCatchMode );
            catchFishResultSignal.Listen( OnCatchFishResult );
            openPopupSignal.Listen( OnOpenPopup );
            levelItemRevealedSignal.Listen( OnLevelItemRevealed );
            popupWasClosedSignal.Listen( OnPopupWasClosed );

            // Only the close is fired here; unlike FirstSpotLesson, no spot is centered before the
            // first step.
            closeSpotSignal.Fire();

            ChangeLessonStep( LessonStep.SECOND_SPOT_OPEN );
        }

        /// <summary>
        /// Reached through OnLessonStepChanged at SECOND_SPOT_DONE. It fires no spot signal, and
        /// LessonFinished is raised last, after the default generator is bound again.
        /// </summary>
        public void EndLesson() {

            diContainer.Rebind<ILevelGenerator>().To<LevelGenerator>().AsSingle();

            openGachaBoxSignal.Unlisten( OnOpenGachaBox );
            startCastMiniGameSignal.Unlisten( OnStartCastMinigame );
            generateLevelResultSignal.Unlisten( OnGenerateLevel );
            startCatchModeSignal.Unlisten( OnStartCatchMode );
            catchFishResultSignal.Unlisten( OnCatchFishResult );
            openPopupSignal.Unlisten( OnOpenPopup );
            levelItemRevealedSignal.Unlisten( OnLevelItemRevealed );
            popupWasClosedSignal.Unlisten( OnPopupWasClosed );

            LessonFinished?.Invoke( this );
        }

        /// <summary>
        /// Opening a gacha box during SECOND_SPOT_COLLECT_QUEST_REWARD moves the lesson to
        /// SECOND_SPOT_OPEN_REWARD_BOX; boxes opened at other steps are ignored.
        /// </summary>
        private void OnOpenGachaBox( OpenGachaBoxSignal.Parameter parameter ) {
            switch ( CurrentLessonStep ) {
                case LessonStep.SECOND_SPOT_COLLECT_QUEST_REWARD:
                    NextLessonStep();
                    break;
            }
        }

        /// <summary>
        /// The generated level is not inspected; only its arrival during SECOND_SPOT_CAST matters,
        /// moving the lesson to FREE_PLAY_1.
        /// </summary>
        private void OnGenerateLevel( GeneratedLevel generatedLevel ) {

            switch ( CurrentLessonStep ) {
                case LessonStep.SECOND_SPOT_CAST:
                    NextLessonStep();
                    break;
            }
        }

        private void OnStartCastMinigame() {
            switch ( CurrentLessonStep ) {
                case LessonStep.SECOND_SPOT_START:
                    NextLessonStep();
                    break;
            }
        }

        /// <summary>
        /// Entering catch mode for any fish at either select step advances to the matching catch
        /// step; which fish was chosen is not checked.
        /// </summary>
        private void OnStartCatchMode( FishLevelItem fishLevelItem ) {
            switch ( CurrentLessonStep ) {
                case LessonStep.SECOND_SPOT_FISH_1_SELECT:
                case LessonStep.SECOND_SPOT_BOSSFISH_SELECT:
                    NextLessonStep();
                    break;
            }
        }

        /// <summary>
        /// Reacts at every step. A success advances, so at BOSSFISH_CATCH it leads to
        /// BOSSFISH_LOST. A failure closes the tutorial character overlay and shows the current
        /// step's panel again without advancing.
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
        /// Only SpotDetailsPopup opening during OPEN_QUEST_LIST advances the lesson, to
        /// COLLECT_QUEST_REWARD.
        /// </summary>
        private void OnOpenPopup( OpenPopupSignal.Parameter parameter ) {
            switch ( CurrentLessonStep ) {
                case LessonStep.SECOND_SPOT_OPEN_QUEST_LIST:
                    if ( parameter.PopupNameEnum == PopupNameEnum.SpotDetailsPopup ) {
                        NextLessonStep();
                    }
                    break;
            }
        }

        /// <summary>
        /// Popups are matched by name: ViewName must equal the text of OpenBoxPopup's ToString.
        /// Closing that popup at OPEN_REWARD_BOX leads to OPEN_REWARD_BOX_OPEND.
        /// </summary>
        private void OnPopupWasClosed( PopupWasClosedSignal.Parameter parameter ) {
            switch ( CurrentLessonStep ) {
                case LessonStep.SECOND_SPOT_OPEN_REWARD_BOX:
                    if( parameter.ViewName == PopupNameEnum.OpenBoxPopup.ToString() ) {
                        NextLessonStep();
                    }
                    break;
            }
        }

        /// <summary>
        /// During either free-play step, the first revealed fish has its position stored for
        /// highlighting, and the lesson moves to the next select step. For example, FREE_PLAY_2
        /// becomes BOSSFISH_SELECT.
        /// </summary>
        private void OnLevelItemRevealed( ILevelItem levelItem ) {

            switch ( CurrentLessonStep ) {

                case LessonStep.SECOND_SPOT_FREE_PLAY_1:
                case LessonStep.SECOND_SPOT_FREE_PLAY_2:
                    if ( levelItem is FishLevelItem ) {
                        lessonService.TilePosToHighlight = levelItem.Pos;
                        NextLessonStep();
                    }
                    break;

            }

        }

        /// <summary>
        /// OPEN_REWARD_BOX has an empty case and shows nothing new; DONE is the only step that ends
        /// the lesson from here.
        /// </summary>
        protected override void OnLessonStepChanged() {

            switch ( CurrentLessonStep ) {

                case LessonStep.SECOND_SPOT_OPEN:
                    ShowTutorialPanel();
                    break;

                case LessonStep.SECOND_SPOT_START:
                    ShowTutorialPanel();
                    break;

                case LessonStep.SECOND_SPOT_CAST:
                    ShowTutorialPanel();
                    break;

                case LessonStep.SECOND_SPOT_FREE_PLAY_1:
                case LessonStep.SECOND_SPOT_FREE_PLAY_2:
                    // The free-play steps open TutorialGameplayBlockerOverlay instead of showing a
                    // tutorial panel.
                    openOverlaySignal.Fire( new OpenOverlaySignal.Parameter( OverlayNameEnum.TutorialGameplayBlockerOverlay ) );
                    break;

                case LessonStep.SECOND_SPOT_FISH_1_SELECT:
                case LessonStep.SECOND_SPOT_BOSSFISH_SELECT:
                    ShowTutorialPanel();
                    break;

                case LessonStep.SECOND_SPOT_FISH_1_CATCH:
                case LessonStep.SECOND_SPOT_BOSSFISH_CATCH:
                    ShowTutorialPanel();
                    break;

                case LessonStep.SECOND_SPOT_BOSSFISH_LOST:
                case LessonStep.SECOND_SPOT_OPEN_QUEST_LIST:
                case LessonStep.SECOND_SPOT_COLLECT_QUEST_REWARD:
                    ShowTutorialPanel();
                    break;

                case LessonStep.SECOND_SPOT_OPEN_REWARD_BOX:

                    break;


                case LessonStep.SECOND_SPOT_OPEN_REWARD_BOX_OPEND:
                    ShowTutorialPanel();
                    break;

                case LessonStep.SECOND_SPOT_DONE:
                    EndLesson();
                    break;
            }
        }

        /// <summary>
        /// Public, so outside callers can advance steps that no handler here waits for, such as
        /// OPEN, BOSSFISH_LOST and OPEN_REWARD_BOX_OPEND. SECOND_SPOT_DONE has no successor.
        /// </summary>
        public void NextLessonStep() {

            switch ( CurrentLessonStep ) {

                case LessonStep.SECOND_SPOT_OPEN:
                    ChangeLessonStep( LessonStep.SECOND_SPOT_START );
                    break;

                case LessonStep.SECOND_SPOT_START:
                    ChangeLessonStep( LessonStep.SECOND_SPOT_CAST );
                    break;

                case LessonStep.SECOND_SPOT_CAST:
                    ChangeLessonStep( LessonStep.SECOND_SPOT_FREE_PLAY_1 );
                    break;

                case LessonStep.SECOND_SPOT_FREE_PLAY_1:
                    ChangeLessonStep( LessonStep.SECOND_SPOT_FISH_1_SELECT );
                    break;

                case LessonStep.SECOND_SPOT_FISH_1_SELECT:
                    ChangeLessonStep( LessonStep.SECOND_SPOT_FISH_1_CATCH );
                    break;

                case LessonStep.SECOND_SPOT_FISH_1_CATCH:
                    ChangeLessonStep( LessonStep.SECOND_SPOT_FREE_PLAY_2 );
                    break;

                case LessonStep.SECOND_SPOT_FREE_PLAY_2:
                    ChangeLessonStep( LessonStep.SECOND_SPOT_BOSSFISH_SELECT );
                    break;

                case LessonStep.SECOND_SPOT_BOSSFISH_SELECT:
                    ChangeLessonStep( LessonStep.SECOND_SPOT_BOSSFISH_CATCH );
                    break;

                case LessonStep.SECOND_SPOT_BOSSFISH_CATCH:
                    ChangeLessonStep( LessonStep.SECOND_SPOT_BOSSFISH_LOST );
                    break;

                case LessonStep.SECOND_SPOT_BOSSFISH_LOST:
                    ChangeLessonStep( LessonStep.SECOND_SPOT_OPEN_QUEST_LIST );
                    break;

                case LessonStep.SECOND_SPOT_OPEN_QUEST_LIST:
                    ChangeLessonStep( LessonStep.SECOND_SPOT_COLLECT_QUEST_REWARD );
                    break;

                case LessonStep.SECOND_SPOT_COLLECT_QUEST_REWARD:
                    ChangeLessonStep( LessonStep.SECOND_SPOT_OPEN_REWARD_BOX );
                    break;

                case LessonStep.SECOND_SPOT_OPEN_REWARD_BOX:
                    ChangeLessonStep( LessonStep.SECOND_SPOT_OPEN_REWARD_BOX_OPEND );
                    break;

                case LessonStep.SECOND_SPOT_OPEN_REWARD_BOX_OPEND:
                    ChangeLessonStep( LessonStep.SECOND_SPOT_DONE );
                    break;
            }
        }
    }
}
