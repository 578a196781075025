/*
 * Drives the ship lesson from SHIP_INTRODUCTION to SHIP_DONE: opening the send popup, sending a
 * ship to a fishing ground, skipping the wait, collecting the reward and a level-up. It keeps the
 * normal level generator; on start it subscribes four signals, closes any open spot and centers
 * spot 100. Popup and fishing-ground handlers call NextLessonStep only at the step their event
 * completes, while OnLessonStepChanged shows panels or grants XP. SHIP_DONE calls EndLesson, which
 * unsubscribes, centers spot 101, raises LessonFinished and registers local notifications.
 */
using DG.Tweening;
using UnityEngine;
using Zenject;

namespace Briletec {

    public class ShipLesson : AbstractLesson, ILesson {

        [Inject] private PlayerService playerService;
        [Inject] private CloseSpotSignal closeSpotSignal;
        [Inject] private CenterSpotSignal centerSpotSignal;
        [Inject] private OpenPopupSignal openPopupSignal;
        [Inject] private PopupWasClosedSignal popupWasClosedSignal;
        [Inject] private FishgroundSendShipSignal fishgroundSendShipSignal;
        [Inject] private FishgroundCollectShipSignal fishgroundCollectShipSignal;
        /// <summary>
        /// Used only in EndLesson, after LessonFinished has been raised.
        /// </summary>
        [Inject] private ILocalNotificationService localNotificationService;
        
        public LessonType LessonType {
            get {
                return LessonType.SHIP;
            }
        }

        public event System.Action<ILesson> LessonFinished;

        public void StartLesson() {
            
            openPopupSignal.Listen( OnOpenPopup );
            popupWasClosedSignal.Listen( OnPopupWasClosed );
            fishgroundSendShipSignal.Listen( OnFishgroundSendShip );
            fishgroundCollectShipSignal.Listen( OnFishgroundCollectShip );

            closeSpotSignal.Fire();
            centerSpotSignal.Fire( new CenterSpotSignal.Parameter( 100 ) );

            ChangeLessonStep( LessonStep.SHIP_INTRODUCTION );
        }

        public void EndLesson() {

            openPopupSignal.Unlisten( OnOpenPopup );
            popupWasClosedSignal.Unlisten( OnPopupWasClosed );
            fishgroundSendShipSignal.Unlisten( OnFishgroundSendShip );
            fishgroundCollectShipSignal.Unlisten( OnFishgroundCollectShip );

            // Centers spot 101 rather than the spot 100 chosen in StartLesson, and does so before
            // listeners of LessonFinished run.
            centerSpotSignal.Fire( new CenterSpotSignal.Parameter( 101 ) );
            LessonFinished?.Invoke( this );

            // Registration comes after LessonFinished, so notification setup runs only once this
            // lesson has finished.
            localNotificationService.RegisterForNotifications();
        }

       
        /// <summary>
        /// Collecting the ship during SHIP_SKIP moves the lesson to SHIP_SKIP_DONE; collections at
        /// other steps are ignored.
        /// </summary>
        private void OnFishgroundCollectShip( FishgroundVO fishgroundVO ) {
            switch( CurrentLessonStep ) {
                case LessonStep.SHIP_SKIP:
                    NextLessonStep();
                    break;
            }
        }

        /// <summary>
        /// Popups are matched by comparing ViewName with the enum member's name. Closing
        /// CollectShipRewardPopup completes SKIP_DONE, and closing OpenBoxPopup completes LEVEL_UP.
        /// </summary>
        private void OnPopupWasClosed( PopupWasClosedSignal.Parameter parameter ) {

            switch ( CurrentLessonStep ) {

                case LessonStep.SHIP_SKIP_DONE:
                    if( parameter.ViewName == PopupNameEnum.CollectShipRewardPopup.ToString() ) {
                        NextLessonStep();
                    }
                    break;

                case LessonStep.SHIP_LEVEL_UP:
                    if ( parameter.ViewName == PopupNameEnum.OpenBoxPopup.ToString() ) {
                        NextLessonStep();
                    }
                    break;

            }
        }

        private void OnFishgroundSendShip( FishgroundSendShipSignal.Parameter parameter ) {
            switch ( CurrentLessonStep ) {
                case LessonStep.SHIP_SEND_FISHING:
                    NextLessonStep();
                    break;
            }
        }

        /// <summary>
        /// Each popup step waits for its own popup: SelectShipPopup at OPEN_SEND_POPUP and
        /// SkipFishgroundPopup at OPEN_SKIP_POPUP. Any other popup is ignored.
        /// </summary>
        private void OnOpenPopup( OpenPopupSignal.Parameter parameter ) {

            switch( CurrentLessonStep ) {

                case LessonStep.SHIP_OPEN_SEND_POPUP:
                    if( parameter.PopupNameEnum == PopupNameEnum.SelectShipPopup ) {
                        NextLessonStep();
                    }
                    break;

                case LessonStep.SHIP_OPEN_SKIP_POPUP:
                    if( parameter.PopupNameEnum == PopupNameEnum.SkipFishgroundPopup ) {
                        NextLessonStep();
                    }
                    break;

            }
            
        }

        protected override void OnLessonStepChanged() {

            switch ( CurrentLessonStep ) {

                case LessonStep.SHIP_INTRODUCTION:
                    ShowTutorialPanel();
                    break;

                case LessonStep.SHIP_OPEN_SEND_POPUP:
                case LessonStep.SHIP_SEND_FISHING:
                case LessonStep.SHIP_IS_FISHING:
                case LessonStep.SHIP_OPEN_SKIP_POPUP:
                case LessonStep.SHIP_SKIP:
                    ShowTutorialPanel();
                    break;

                // SKIP_DONE shows no panel; it waits for the reward popup to close.
                case LessonStep.SHIP_SKIP_DONE:

                    break;

                case LessonStep.SHIP_SEND_MORE_LATER:
                    ShowTutorialPanel();
                    break;

                case LessonStep.SHIP_LEVEL_UP:
                    // Grants 21 XP on entering the step. There is no panel, so the step waits for
                    // an OpenBoxPopup to close in OnPopupWasClosed.
                    playerService.AddXp( 21 );
                    break;

                case LessonStep.SHIP_DONE:
                    EndLesson();
                    break;

            }

        }

        /// <summary>
        /// Public. INTRODUCTION, IS_FISHING and SEND_MORE_LATER have no handler here that advances
        /// them, so they move on only through a direct call.
        /// </summary>
        public void NextLessonStep() {
            switch ( CurrentLessonStep ) {

                case LessonStep.SHIP_INTRODUCTION:
                    ChangeLessonStep( LessonStep.SHIP_OPEN_SEND_POPUP );
                    break;

                case LessonStep.SHIP_OPEN_SEND_POPUP:
                    ChangeLessonStep( LessonStep.SHIP_SEND_FISHING );
                    break;

                case LessonStep.SHIP_SEND_FISHING:
                    ChangeLessonStep( LessonStep.SHIP_IS_FISHING );
                    break;

                case LessonStep.SHIP_IS_FISHING:
                    ChangeLessonStep(LessonStep.SHIP_OPEN_SKIP_POPUP);
                    break;

                case LessonStep.SHIP_OPEN_SKIP_POPUP:
                    ChangeLessonStep(LessonStep.SHIP_SKIP);
                    break;

                case LessonStep.SHIP_SKIP:
                    ChangeLessonStep( LessonStep.SHIP_SKIP_DONE );
                    break;

                case LessonStep.SHIP_SKIP_DONE:
                    ChangeLessonStep( LessonStep.SHIP_SEND_MORE_LATER );
                    break;

                case LessonStep.SHIP_SEND_MORE_LATER:
                    ChangeLessonStep( LessonStep.SHIP_LEVEL_UP );
                    break;

                case LessonStep.SHIP_LEVEL_UP:
                    ChangeLessonStep( LessonStep.SHIP_DONE );
                    break;
            }
        }
    }
}
