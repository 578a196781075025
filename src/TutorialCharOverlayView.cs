/*
 * Builds the tutorial guide overlay for the active lesson's current step. Each time the view is
 * enabled, CheckContextLessonStep resets every element and then shows the guide character, speech
 * bubble, arrow and spotlight that the step calls for. Targets are found by GameObject name in the
 * live scene. UI targets are tracked by the arrow and spotlight views through their
 * RectTransformToFollow, and world objects through the two FollowObjectInWorldUI components. Only
 * the big speech bubble arms tapping; a tap closes the overlay on the next frame. Closing advances
 * the lesson only when the step set nextStepOnClose.
 */
namespace Briletec
{
    using DG.Tweening;
    using TMPro;
    using Zenject;
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.EventSystems;

    /// <summary>
    /// Implementing IPointerClickHandler sends clicks on this overlay's raycast-receiving graphics
    /// to OnPointerClick.
    /// </summary>
    public class TutorialCharOverlayView : OverlayView, IPointerClickHandler
    {
        public RectTransform SpeechBubbleBig;
        public TextMeshProUGUI SpeechBubbleBigText;
        public TextMeshProUGUI TapToContinueText;
        public RectTransform SpeechBubbleSmall;
        public TextMeshProUGUI SpeechBubbleSmallText;

        /// <summary>
        /// Background is switched on only by ShowSpeechBubbleBig. Some completion steps switch it
        /// off again afterwards.
        /// </summary>
        public GameObject Background;
        public TutorialSpotlightView TutorialSpotlightView;
        public FollowObjectInWorldUI TutorialSpotlightFollowObject;
        public TutorialArrowView TutorialArrowView;
        public FollowObjectInWorldUI TutorialArrowFollowObject;
        /// <summary>
        /// The four character variants are hidden together by HideTutorialChar. Each step then
        /// shows the one it needs, or none.
        /// </summary>
        public RectTransform TutorialCharLeft;
        public RectTransform TutorialCharRight;
        public RectTransform TutorialCharLeftBig;
        public RectTransform TutorialCharRightBig;
        public Button SkipButton;

        [Inject]
        private LessonService lessonService;
        [Inject]
        private GameplayModel gameplayModel;
        [Inject]
        private PlayerService playerService;
        [Inject]
        private SetPanelControllerVisibleSignal setPanelControllerVisibleSignal;

        /// <summary>
        /// Set only by ShowSpeechBubbleBig. Steps that show only a small bubble cannot be closed by
        /// tapping this overlay.
        /// </summary>
        private bool tapForNextStep;
        /// <summary>
        /// Cleared by ResetPanel, set by individual steps, and read by CloseOverlay to decide
        /// whether closing advances the lesson.
        /// </summary>
        private bool nextStepOnClose;

        private void Awake()
        {
            this.viewName = OverlayNameEnum.TutorialCharOverlay.ToString();
            this.CloseExplicit = true;
        }

        /// <summary>
        /// Rebuilds the panel from the current lesson step every time the view is enabled, so
        /// showing the overlay again shows the current step.
        /// </summary>
        public override void EnableView()
        {
            this.CheckContextLessonStep();
        }

        private void CheckContextLessonStep()
        {
            // With no active lesson, ResetPanel is never reached, so the panel keeps whatever it
            // showed last.
            if (this.lessonService.ActiveLesson == null)
            {
                return;
            }

            // The text key is built from the enum name; for example, FIRST_SPOT_CAST gives
            // LessonStep_FIRST_SPOT_CAST. It is looked up for every step, even for cases that show
            // the generic retry text instead.
            string localisedText = L10N.GetTextId("LessonStep_" + this.lessonService.ActiveLesson.CurrentLessonStep);
            // Resetting must come first. It re-shows the panel controller and clears both flags,
            // and the Fire(false) calls and flag sets in the cases below rely on running after it
            // to override that state.
            this.ResetPanel();

            // The step is matched by several switches in a row, one per lesson. A step that
            // appears in none of them leaves only the reset state: no character, bubble, arrow or
            // spotlight.
            switch (this.lessonService.ActiveLesson.CurrentLessonStep)
            {
                case LessonStep.FIRST_SPOT_INTRODUCTION:
                    // Hides the panel controller for this step only; the next ResetPanel shows it
                    // again.
                    this.setPanelControllerVisibleSignal.Fire(new SetPanelControllerVisibleSignal.Parameter(false));
                    // Makes the tap that closes this bubble also advance the lesson. The same flag
                    // is set for every introduction or completion bubble below.
                    this.nextStepOnClose = true;

                    // The character's anchored y is set to 487 rather than the default 0. The big
                    // bubble is placed low, at local y -650.
                    this.ShowTutorialCharLeftBig(487);
                    this.ShowSpeechBubbleBig(localisedText, -650);
                    break;

                case LessonStep.FIRST_SPOT_OPEN:
                    this.setPanelControllerVisibleSignal.Fire(new SetPanelControllerVisibleSignal.Parameter(false));

                    this.ShowTutorialCharRightBig();

                    // The spot is a scene object rather than a UI element, so the Transform
                    // overloads are used and tracking goes through the follow objects.
                    var transformFishGround100 = FindTargetTransform("Spot_100");
                    // The world-object spotlight is a fixed 300 by 300 rect scaled 1.5 by 0.9,
                    // which makes 450 by 270 units in its parent.
                    this.ShowTutorialSpotlight(transformFishGround100, 1.5f, 0.9f);
                    // Rotates the arrow 45 degrees on z and pushes the image 100 units along the
                    // rotated axis.
                    this.ShowArrow(transformFishGround100, 0, 0, 45, 100);

                    this.ShowSpeechBubbleSmall(localisedText, 600);
                    break;

                case LessonStep.FIRST_SPOT_START:
                    this.ShowTutorialCharRight(893);
                    // The arrow is flipped 180 degrees on y and turned -45 on z. The small bubble
                    // sits at y -147, and the character is raised to y 893 so it does not cover
                    // the start button.
                    this.HighlightUIElement("GameplayStartSpotBottomPanel_StartButton", 0, 180, -45, -147, localisedText);
                    break;

                case LessonStep.FIRST_SPOT_CAST:
                    this.ShowTutorialCharLeft();
                    this.ShowSpeechBubbleSmall(localisedText, 100);
                    break;

                case LessonStep.FIRST_SPOT_TAP:
                    this.setPanelControllerVisibleSignal.Fire(new SetPanelControllerVisibleSignal.Parameter(false));
                    // HighlightTile picks the character side and arrow flip from the tile's
                    // column.
                    this.HighlightTile(this.lessonService.TilePosToHighlight, localisedText);
                    break;

                case LessonStep.FIRST_SPOT_FISH_1_SELECT:
                    this.setPanelControllerVisibleSignal.Fire(new SetPanelControllerVisibleSignal.Parameter(false));
                    this.HighlightTile(this.lessonService.TilePosToHighlight, localisedText);
                    break;

                case LessonStep.FIRST_SPOT_FISH_1_CATCH:
                    this.ShowTutorialCharLeft();
                    // When CatchCounter is zero the step text is shown; any other value shows the
                    // generic retry text instead.
                    this.ShowSpeechBubbleBig(this.gameplayModel.CatchCounter == 0 ? localisedText : L10N.GetTextId("LessonStep_GENERIC_RETRY_CATCH"), 0);
                    break;

                case LessonStep.FIRST_SPOT_FREE_PLAY_2:
                    this.setPanelControllerVisibleSignal.Fire(new SetPanelControllerVisibleSignal.Parameter(false));
                    this.ShowTutorialCharRight();
                    this.ShowSpeechBubbleBig(localisedText, -150);
                    break;

                case LessonStep.FIRST_SPOT_FISH_2_SELECT:
                    this.setPanelControllerVisibleSignal.Fire(new SetPanelControllerVisibleSignal.Parameter(false));
                    this.HighlightTile(this.lessonService.TilePosToHighlight, localisedText);
                    break;

                case LessonStep.FIRST_SPOT_FISH_2_CATCH:
                    // The retry bubble appears only when CatchCounter is above zero. On a count of
                    // zero this step shows nothing beyond the reset state, and tapping stays
                    // disarmed.
                    if (this.gameplayModel.CatchCounter > 0)
                    {
                        this.ShowTutorialCharLeft();
                        this.ShowSpeechBubbleBig(L10N.GetTextId("LessonStep_GENERIC_RETRY_CATCH"), 0);
                    }
                    break;

                case LessonStep.FIRST_SPOT_FREE_PLAY_3:
                    this.setPanelControllerVisibleSignal.Fire(new SetPanelControllerVisibleSignal.Parameter(false));
                    this.ShowTutorialCharRight();
                    this.ShowSpeechBubbleBig(localisedText, -150);
                    break;

                case LessonStep.FIRST_SPOT_DONE:
                    this.setPanelControllerVisibleSignal.Fire(new SetPanelControllerVisibleSignal.Parameter(false));
                    this.nextStepOnClose = true;
                    this.ShowTutorialCharRight();
                    this.ShowSpeechBubbleBig(localisedText, -150);
                    break;
            }

            switch (this.lessonService.ActiveLesson.CurrentLessonStep)
            {
                case LessonStep.UPGRADE_FISH_OPEN_AQUARIUM:
                    this.ShowTutorialCharLeftBig();
                    // HighlightUIElement switches the hole circle off through the spotlight
                    // overload's default. The line after it must come later to switch the circle
                    // back on.
                    this.HighlightUIElement("AquariumButton", 0, 180, -45, 0, localisedText);
                    this.TutorialSpotlightView.HoleCircle.SetActive(true);
                    break;

                case LessonStep.UPGRADE_FISH_OPEN_FISH_DETAILS:
                    this.ShowTutorialCharLeftBig();
                    this.HighlightUIElement("FishCardHave_1098", 0, 180, 45, 645, localisedText);
                    break;

                case LessonStep.UPGRADE_FISH_UPGRADE:
                    // Built by hand rather than through HighlightUIElement so that the arrow can
                    // turn -45 on z and the spotlight alpha can rise afterwards.
                    var transformUpgradeButton = FindTargetRectTransform("FishInfoPopup_UpgradeButton");
                    this.ShowArrow(transformUpgradeButton, 0, 0, -45, 100);
                    this.ShowTutorialSpotlight(transformUpgradeButton, false);
                    this.ShowSpeechBubbleSmall(localisedText, 780);
                    // Raises the spotlight darkness from ResetPanel's 0.27 to 0.5. It must follow
                    // ShowTutorialSpotlight, which does not touch alpha.
                    this.TutorialSpotlightView.SetAlpha(0.5f);
                    break;

                case LessonStep.UPGRADE_FISH_COMPLETE:
                    this.nextStepOnClose = true;
                    this.ShowSpeechBubbleBig(localisedText, 170);
                    this.ShowTutorialCharRight();

                    var transformFishInfoPopupStatsContainer = FindTargetRectTransform("FishInfoPopup_StatsContainer");
                    // The hole circle is shown and made a raycast target, so clicks inside it stop
                    // at the hole image instead of reaching the stats container behind it.
                    this.ShowTutorialSpotlight(transformFishInfoPopupStatsContainer, true, true);

                    // ShowSpeechBubbleBig switched Background on, so turning it off has to happen
                    // after that call; in the other order the background would stay visible.
                    this.Background.SetActive(false);
                    break;
            }

            switch (this.lessonService.ActiveLesson.CurrentLessonStep)
            {
                case LessonStep.SECOND_SPOT_OPEN:
                    this.ShowTutorialCharRightBig();

                    // Same spot as the first lesson, but with a slightly larger spotlight of 1.6
                    // by 1, which makes 480 by 300 units.
                    var transformFishGround100 = FindTargetTransform("Spot_100");
                    this.ShowTutorialSpotlight(transformFishGround100, 1.6f, 1f);
                    this.ShowArrow(transformFishGround100, 0, 0, 45, 100);

                    this.ShowSpeechBubbleSmall(localisedText, 600);
                    break;

                case LessonStep.SECOND_SPOT_START:
                    this.ShowTutorialCharRight(893);
                    this.HighlightUIElement("GameplayStartSpotBottomPanel_StartButton", 0, 180, -45, -147, localisedText);
                    break;

                case LessonStep.SECOND_SPOT_CAST:
                    this.ShowTutorialCharLeft();
                    this.ShowSpeechBubbleSmall(localisedText, 100);
                    break;

                // Normal and boss fish selection share the tile highlight.
                case LessonStep.SECOND_SPOT_FISH_1_SELECT:
                case LessonStep.SECOND_SPOT_BOSSFISH_SELECT:
                    this.HighlightTile(this.lessonService.TilePosToHighlight, localisedText);
                    break;

                case LessonStep.SECOND_SPOT_FISH_1_CATCH:
                // Normal and boss catches share the first-try and retry logic of the first lesson.
                case LessonStep.SECOND_SPOT_BOSSFISH_CATCH:
                    this.ShowTutorialCharLeft();
                    this.ShowSpeechBubbleBig(this.gameplayModel.CatchCounter == 0 ? localisedText : L10N.GetTextId("LessonStep_GENERIC_RETRY_CATCH"), 0);
                    break;

                case LessonStep.SECOND_SPOT_BOSSFISH_LOST:
                    this.nextStepOnClose = true;
                    this.ShowTutorialCharRight();
                    this.ShowSpeechBubbleBig(localisedText, -100);
                    break;

                case LessonStep.SECOND_SPOT_OPEN_QUEST_LIST:
                    this.ShowTutorialCharRight();
                    // The quest button is in the top bar, so the bubble sits below it at -150 with
                    // the arrow flipped on y.
                    this.HighlightUIElement("GameplayTopBar_QuestButton", 0, 180, -45, -150, localisedText);
                    break;

                case LessonStep.SECOND_SPOT_COLLECT_QUEST_REWARD:
                    this.ShowTutorialCharLeft();

                    // GameObject.Find returns only active objects, so the quest list must already
                    // be open. The reward button is then located as a RewardButton component under
                    // the first list item.
                    var spotQuestListItem1 = GameObject.Find("SpotQuestListItem_1");
                    var transformFirstQuestListItemRewardButton = spotQuestListItem1.GetComponentInChildren<RewardButton>().GetComponent<RectTransform>();
                    this.ShowArrow(transformFirstQuestListItemRewardButton, 0, 0, 45, 100);
                    this.ShowTutorialSpotlight(transformFirstQuestListItemRewardButton, false);
                    this.ShowSpeechBubbleSmall(localisedText, -150);
                    break;

                case LessonStep.SECOND_SPOT_OPEN_REWARD_BOX_OPEND:
                    this.nextStepOnClose = true;
                    this.ShowTutorialCharRight();
                    this.ShowSpeechBubbleBig(localisedText, -150);
                    break;
            }

            switch (this.lessonService.ActiveLesson.CurrentLessonStep)
            {
                case LessonStep.TACKLE_BOX_OPEN:
                    this.ShowTutorialCharRightBig();
                    // Uses y angle 0 rather than the 180 of the aquarium case, then switches the
                    // hole circle on after HighlightUIElement has switched it off.
                    this.HighlightUIElement("TackleBoxButton", 0, 0, -45, 0, localisedText);
                    this.TutorialSpotlightView.HoleCircle.SetActive(true);
                    break;

                case LessonStep.TACKLE_BOX_OPEN_ROD_DETAILS:
                    this.ShowTutorialCharLeft();
                    this.HighlightUIElement("TackleBoxScreenView_TROPICAL_RodButton", 0, 0, -45, 680, localisedText);
                    break;

                case LessonStep.TACKLE_BOX_OPEN_RING_DETAILS:
                    this.ShowTutorialCharLeftBig();
                    this.HighlightUIElement("EquipmentPartItemView_3000", 0, 0, -45, 75, localisedText);
                    break;

                case LessonStep.TACKLE_BOX_UPGRADE_RINGS:
                    // No character is shown for this step; only the arrow, the spotlight and a
                    // small bubble near the top of the popup at y -650.
                    this.HighlightUIElement("EquipmentInfoPopup_UpgradeButton", 0, 180, -45, -650, localisedText);
                    break;

                case LessonStep.TACKLE_BOX_UPGRADE_RINGS_COMPLETE:
                    this.nextStepOnClose = true;
                    this.ShowTutorialCharRight();
                    this.ShowSpeechBubbleBig(localisedText, 560);

                    var transformEquipmentPartInfoPopupStatList = FindTargetRectTransform("EquipmentPartInfoPopup_EquipmentStatListWidget");
                    // Same pattern as UPGRADE_FISH_COMPLETE: a click-blocking hole over the stat
                    // list, then Background switched off after the big bubble.
                    this.ShowTutorialSpotlight(transformEquipmentPartInfoPopupStatList, true, true);

                    this.Background.SetActive(false);
                    break;
            }

            switch (this.lessonService.ActiveLesson.CurrentLessonStep)
            {
                case LessonStep.THIRD_SPOT_OPEN:
                    this.ShowTutorialCharRightBig();

                    // Identical to SECOND_SPOT_OPEN: a 480 by 300 spotlight on Spot_100.
                    var transformFishGround100 = FindTargetTransform("Spot_100");
                    this.ShowTutorialSpotlight(transformFishGround100, 1.6f, 1f);
                    this.ShowArrow(transformFishGround100, 0, 0, 45, 100);

                    this.ShowSpeechBubbleSmall(localisedText, 600);
                    break;

                case LessonStep.THIRD_SPOT_START:
                    this.ShowTutorialCharRight(893);
                    this.HighlightUIElement("GameplayStartSpotBottomPanel_StartButton", 0, 180, -45, -147, localisedText);
                    break;

                case LessonStep.THIRD_SPOT_CAST:
                    this.ShowTutorialCharLeft();
                    this.ShowSpeechBubbleSmall(localisedText, 100);
                    break;

                case LessonStep.THIRD_SPOT_BOSSFISH_SELECT:
                    this.HighlightTile(this.lessonService.TilePosToHighlight, localisedText);
                    break;

                case LessonStep.THIRD_SPOT_BOSSFISH_CATCH:
                    this.ShowTutorialCharLeft();
                    this.ShowSpeechBubbleBig(this.gameplayModel.CatchCounter == 0 ? localisedText : L10N.GetTextId("LessonStep_GENERIC_RETRY_CATCH"), 0);
                    break;

                case LessonStep.THIRD_SPOT_BOSSFISH_WON:
                    // The boss win bubble hides the panel controller and advances the lesson when
                    // tapped closed.
                    this.setPanelControllerVisibleSignal.Fire(new SetPanelControllerVisibleSignal.Parameter(false));
                    this.nextStepOnClose = true;
                    this.ShowTutorialCharLeftBig();
                    this.ShowSpeechBubbleBig(localisedText, 200);
                    break;
            }

            switch (this.lessonService.ActiveLesson.CurrentLessonStep)
            {
                case LessonStep.SHIP_INTRODUCTION:
                    this.setPanelControllerVisibleSignal.Fire(new SetPanelControllerVisibleSignal.Parameter(false));
                    this.nextStepOnClose = true;
                    this.ShowTutorialCharLeft();
                    this.ShowSpeechBubbleBig(localisedText, -240);
                    break;

                case LessonStep.SHIP_OPEN_SEND_POPUP:
                    this.setPanelControllerVisibleSignal.Fire(new SetPanelControllerVisibleSignal.Parameter(false));
                    // The arrow and spotlight target the Fishground_0 child of Spot_100. The
                    // spotlight keeps its default scale of 1, so it is 300 by 300.
                    this.ShowTutorialCharLeftBig();

                    var spot100 = GameObject.Find("Spot_100");
                    var transformFishGround = spot100.transform.Search("Fishground_0").transform;
                    this.ShowTutorialSpotlight(transformFishGround);
                    this.ShowArrow(transformFishGround, 0, 0, 45, 100);
                    this.ShowSpeechBubbleSmall(localisedText, 600);
                    break;

                case LessonStep.SHIP_SEND_FISHING:
                    this.ShowTutorialCharLeft();

                    var selectShipListFreeItem500 = GameObject.Find("SelectShipListFreeItem_500");
                    // The send button is a UI element inside the free ship item, so the
                    // RectTransform overloads are used. The item must be active for
                    // GameObject.Find to see it.
                    var transformSendButton = selectShipListFreeItem500.transform.Search("SendButton").GetComponent<RectTransform>();

                    this.ShowArrow(transformSendButton, 0, 0, 45, 100);
                    this.ShowTutorialSpotlight(transformSendButton, false);
                    this.ShowSpeechBubbleSmall(localisedText, -230);
                    break;

                case LessonStep.SHIP_IS_FISHING:
                    this.nextStepOnClose = true;
                    this.ShowTutorialCharLeft();
                    this.ShowSpeechBubbleBig(localisedText, -200);
                    break;

                case LessonStep.SHIP_OPEN_SKIP_POPUP:
                    // Same target as SHIP_OPEN_SEND_POPUP, but the panel controller is not hidden
                    // here, and the bubble sits at 500.
                    this.ShowTutorialCharLeftBig();

                    var spot100b = GameObject.Find("Spot_100");
                    var transformFishGroundb = spot100b.transform.Search("Fishground_0").transform;
                    this.ShowTutorialSpotlight(transformFishGroundb);
                    this.ShowArrow(transformFishGroundb, 0, 0, 45, 100);
                    this.ShowSpeechBubbleSmall(localisedText, 500);
                    break;

                case LessonStep.SHIP_SKIP:
                    this.ShowTutorialCharLeft();
                    // The arrow flips on y and turns +45 on z. The bubble sits at 400, above the
                    // popup's skip button.
                    this.HighlightUIElement("SkipFishgroundPopup_SkipButton", 0, 180, 45, 400, localisedText);
                    break;

                case LessonStep.SHIP_SEND_MORE_LATER:
                    this.nextStepOnClose = true;
                    this.ShowTutorialCharLeft();
                    this.ShowSpeechBubbleBig(localisedText, -150);
                    break;
            }

            // Each booster lesson has the same two steps: a centred introduction bubble that
            // advances on close, then an arrow, spotlight and small bubble on that booster's list
            // element.
            switch (this.lessonService.ActiveLesson.CurrentLessonStep)
            {
                case LessonStep.SONAR_INTRODUCTION:
                    this.nextStepOnClose = true;
                    this.ShowTutorialCharLeft();
                    this.ShowSpeechBubbleBig(localisedText, 0);
                    break;

                case LessonStep.SONAR_ACTIVATE_BOOSTER:
                    this.ShowTutorialCharLeft();

                    var transformBoosterSonar = FindTargetRectTransform("BoosterListElement_SONAR");
                    this.ShowArrow(transformBoosterSonar, 0, 0, -45, 100);
                    this.ShowTutorialSpotlight(transformBoosterSonar, false);
                    this.ShowSpeechBubbleSmall(localisedText, 0);
                    break;
            }

            switch (this.lessonService.ActiveLesson.CurrentLessonStep)
            {
                case LessonStep.DYNAMITE_INTRODUCTION:
                    this.nextStepOnClose = true;
                    this.ShowTutorialCharLeft();
                    this.ShowSpeechBubbleBig(localisedText, 0);
                    break;

                case LessonStep.DYNAMITE_ACTIVATE_BOOSTER:
                    this.ShowTutorialCharLeft();

                    var transformBoosterDynamite = FindTargetRectTransform("BoosterListElement_DYNAMITE");
                    this.ShowArrow(transformBoosterDynamite, 0, 0, -45, 100);
                    this.ShowTutorialSpotlight(transformBoosterDynamite, false);
                    this.ShowSpeechBubbleSmall(localisedText, 0);
                    break;
            }

            switch (this.lessonService.ActiveLesson.CurrentLessonStep)
            {
                case LessonStep.SUPERPULL_INTRODUCTION:
                    this.nextStepOnClose = true;
                    this.ShowTutorialCharRight();
                    this.ShowSpeechBubbleBig(localisedText, 0);
                    break;

                case LessonStep.SUPERPULL_ACTIVATE_BOOSTER:
                    this.ShowTutorialCharRight();

                    var transformBoosterSuperPull = FindTargetRectTransform("BoosterListElement_SUPERPULL");
                    // Unlike the other booster steps, the SUPERPULL arrow is flipped 180 degrees
                    // on y.
                    this.ShowArrow(transformBoosterSuperPull, 0, 180, -45, 100);
                    this.ShowTutorialSpotlight(transformBoosterSuperPull, false);
                    this.ShowSpeechBubbleSmall(localisedText, 0);
                    break;
            }

            switch (this.lessonService.ActiveLesson.CurrentLessonStep)
            {
                case LessonStep.SLOWMO_INTRODUCTION:
                    this.nextStepOnClose = true;
                    this.ShowTutorialCharLeft();
                    this.ShowSpeechBubbleBig(localisedText, 0);
                    break;

                case LessonStep.SLOWMO_ACTIVATE_BOOSTER:
                    this.ShowTutorialCharLeft();

                    var transformBoosterSlowmo = FindTargetRectTransform("BoosterListElement_SLOWMO");
                    this.ShowArrow(transformBoosterSlowmo, 0, 0, -45, 100);
                    this.ShowTutorialSpotlight(transformBoosterSlowmo, false);
                    this.ShowSpeechBubbleSmall(localisedText, 0);
                    break;
            }
        }

        /// <summary>
        /// Shared highlight for UI targets. The arrow offset is fixed at 100, and the spotlight
        /// comes with the hole circle off and not click-blocking. Callers that want the hole circle
        /// set it after this returns.
        /// </summary>
        private void HighlightUIElement(string gameObjectName, int arrowXAngle, int arrowYAngle, int arrowZAngle, int bubblePosition, string text)
        {
            var transformToFollow = FindTargetRectTransform(gameObjectName);
            this.ShowArrow(transformToFollow, arrowXAngle, arrowYAngle, arrowZAngle, 100);
            this.ShowTutorialSpotlight(transformToFollow, false);
            this.ShowSpeechBubbleSmall(text, bubblePosition);
        }

        /// <summary>
        /// The tile's column picks the sides. With x up to 2 the right character is shown,
        /// otherwise the left; with x up to 1 the arrow is flipped on y. For example, (2,4) gets
        /// the right character and the unflipped arrow, while (1,4) gets the right character and
        /// the flipped arrow.
        /// </summary>
        private void HighlightTile(Vector2 pos, string text)
        {
            if (pos.x <= 2)
            {
                this.ShowTutorialCharRight();
            }
            else
            {
                this.ShowTutorialCharLeft();
            }

            // Builds the cell name from the vector's components; whole-number floats print without
            // decimals, so (2,4) looks up TileCellView_2_4. The spotlight is scaled 0.6, which
            // makes 180 by 180 units.
            var transformToFollow = FindTargetTransform("TileCellView_" + pos.x + "_" + pos.y);
            this.ShowTutorialSpotlight(transformToFollow, 0.6f, 0.6f);
            this.ShowSpeechBubbleSmall(text, 600);

            if (pos.x <= 1)
            {
                this.ShowArrow(transformToFollow, 0, 180, 45, 100);
            }
            else
            {
                this.ShowArrow(transformToFollow, 0, 0, 45, 100);
            }
        }

        /// <summary>
        /// Returns the panel to a neutral state: every element hidden and unfollowed, spotlight
        /// alpha 0.27, hole not blocking clicks, both flags cleared, and the panel controller
        /// shown. The hole circle's active state and the spotlight size are not reset here; each
        /// ShowTutorialSpotlight overload sets them.
        /// </summary>
        private void ResetPanel()
        {
            this.HideTutorialChar();
            this.Background.SetActive(false);

            this.SkipButton.gameObject.SetActive(false);

            this.SpeechBubbleBig.gameObject.SetActive(false);
            this.SpeechBubbleSmall.gameObject.SetActive(false);

            this.TutorialArrowView.gameObject.SetActive(false);
            // Both follow targets are cleared because the previous step may have used either
            // overload of ShowArrow.
            this.TutorialArrowView.RectTransformToFollow = null;
            this.TutorialArrowFollowObject.TransformToFollow = null;

            this.TutorialSpotlightView.SetAlpha(0.27f);
            this.TutorialSpotlightView.gameObject.SetActive(false);
            this.TutorialSpotlightView.RectTransformToFollow = null;
            // Clearing RectTransformToFollow also matters for world targets. Otherwise the
            // spotlight view's LateUpdate would keep overwriting the size and scale that the
            // Transform overload sets.
            this.TutorialSpotlightFollowObject.TransformToFollow = null;
            this.TutorialSpotlightView.HoleCircleImage.raycastTarget = false;

            this.tapForNextStep = false;
            this.nextStepOnClose = false;

            this.setPanelControllerVisibleSignal.Fire(new SetPanelControllerVisibleSignal.Parameter(true));
        }

        /// <summary>
        /// A RectTransform target is tracked by TutorialArrowView's own LateUpdate. The Transform
        /// overload below instead gives the world object to TutorialArrowFollowObject and leaves
        /// the arrow's RectTransformToFollow null after reset.
        /// </summary>
        private void ShowArrow(RectTransform target, int xAngle, int yAngle, int zAngle, int offset)
        {
            this.TutorialArrowView.gameObject.SetActive(true);
            this.TutorialArrowView.SetRotation(xAngle, yAngle, zAngle);
            this.TutorialArrowView.SetOffset(offset);
            this.TutorialArrowView.RectTransformToFollow = target;
        }

        private void ShowArrow(Transform target, int xAngle, int yAngle, int zAngle, int offset)
        {
            this.TutorialArrowView.gameObject.SetActive(true);
            this.TutorialArrowView.SetRotation(xAngle, yAngle, zAngle);
            this.TutorialArrowView.SetOffset(offset);
            this.TutorialArrowFollowObject.TransformToFollow = target;
        }

        /// <summary>
        /// For UI targets, the spotlight view's LateUpdate copies the target's position and size
        /// each frame and resets scale to 1. The hole circle and its raycast blocking are set on
        /// every call and default to off.
        /// </summary>
        private void ShowTutorialSpotlight(RectTransform target, bool showHoleCircle = false, bool makeHoleClickblocking = false)
        {
            this.TutorialSpotlightView.HoleCircle.SetActive(showHoleCircle);
            this.TutorialSpotlightView.HoleCircleImage.raycastTarget = makeHoleClickblocking;

            this.TutorialSpotlightView.gameObject.SetActive(true);
            this.TutorialSpotlightView.RectTransformToFollow = target;
        }

        /// <summary>
        /// For world objects, the hole circle is always shown, the rect is set to 300 by 300 times
        /// the given scale, and tracking goes through the follow object. Raycast blocking stays at
        /// what ResetPanel set, which is off.
        /// </summary>
        private void ShowTutorialSpotlight(Transform target, float scaleX = 1f, float scaleY = 1f)
        {
            this.TutorialSpotlightView.HoleCircle.SetActive(true);

            this.TutorialSpotlightView.gameObject.SetActive(true);
            this.TutorialSpotlightView.TutorialSpotlightTransform.sizeDelta = new Vector2(300, 300);
            this.TutorialSpotlightView.TutorialSpotlightTransform.localScale = new Vector2(scaleX, scaleY);
            this.TutorialSpotlightFollowObject.TransformToFollow = target;
        }

        /// <summary>
        /// Only the big bubble shows Background and arms tapForNextStep. The given y replaces the
        /// bubble's local y, and x is kept.
        /// </summary>
        private void ShowSpeechBubbleBig(string text, int pos = -150)
        {
            this.Background.SetActive(true);
            this.SpeechBubbleBig.gameObject.SetActive(true);

            Vector3 modifiedPosition = this.SpeechBubbleBig.localPosition;
            modifiedPosition.y = pos;

            this.SpeechBubbleBig.localPosition = modifiedPosition;

            this.SpeechBubbleBigText.text = text;

            // Tapping is armed at once; only the hint is delayed.
            this.tapForNextStep = true;
            // The hint is hidden first and shown again 0.8 seconds later by a DOTween sequence, so
            // it never appears at the same moment as the bubble.
            this.TapToContinueText.gameObject.SetActive(false);

            DOTween.Sequence().AppendInterval(0.8f).OnComplete(() => {
                this.TapToContinueText.gameObject.SetActive(true);
            });
        }

        /// <summary>
        /// The small bubble neither shows Background nor arms tapping. Only its local y is
        /// replaced.
        /// </summary>
        private void ShowSpeechBubbleSmall(string text, int pos)
        {
            this.SpeechBubbleSmall.gameObject.SetActive(true);

            Vector3 modifiedPosition = this.SpeechBubbleSmall.localPosition;
            modifiedPosition.y = pos;

            this.SpeechBubbleSmall.localPosition = modifiedPosition;
            this.SpeechBubbleSmallText.text = text;
        }

        private void HideTutorialChar()
        {
            this.TutorialCharLeft.gameObject.SetActive(false);
            this.TutorialCharRight.gameObject.SetActive(false);
            this.TutorialCharLeftBig.gameObject.SetActive(false);
            this.TutorialCharRightBig.gameObject.SetActive(false);
        }

        /// <summary>
        /// Each character method sets the anchored y exactly and keeps x. With the default pos of
        /// 0, y becomes 0; ShowTutorialCharRight(893) puts it at 893.
        /// </summary>
        private void ShowTutorialCharLeft(int pos = 0)
        {
            this.TutorialCharLeft.gameObject.SetActive(true);
            Vector3 modifiedPosition = this.TutorialCharLeft.anchoredPosition;
            modifiedPosition.y = pos;
            this.TutorialCharLeft.anchoredPosition = modifiedPosition;
        }
            
        private void ShowTutorialCharRight(int pos = 0)
        {
            this.TutorialCharRight.gameObject.SetActive(true);
            Vector3 modifiedPosition = this.TutorialCharRight.anchoredPosition;
            modifiedPosition.y = pos;
            this.TutorialCharRight.anchoredPosition = modifiedPosition;
        }
            
        private void ShowTutorialCharLeftBig(int pos = 0)
        {
            this.TutorialCharLeftBig.gameObject.SetActive(true);
            Vector3 modifiedPosition = this.TutorialCharLeftBig.anchoredPosition;
            modifiedPosition.y = pos;
            this.TutorialCharLeftBig.anchoredPosition = modifiedPosition;
        }
            
        private void ShowTutorialCharRightBig(int pos = 0)
        {
            this.TutorialCharRightBig.gameObject.SetActive(true);
            Vector3 modifiedPosition = this.TutorialCharRightBig.anchoredPosition;
            modifiedPosition.y = pos;
            this.TutorialCharRightBig.anchoredPosition = modifiedPosition;
        }

        /// <summary>
        /// GameObject.Find returns null for names that are missing or inactive, so a wrong or
        /// hidden target throws NullReferenceException here and stops the step's setup part-way.
        /// </summary>
        private static Transform FindTargetTransform(string targetName) 
        {
            var targetGo = GameObject.Find(targetName);
            return targetGo.transform;
        }

        /// <summary>
        /// Same lookup as above. An object without a RectTransform returns no component, and the
        /// arrow and spotlight then have nothing to follow.
        /// </summary>
        private static RectTransform FindTargetRectTransform(string targetName)
        {
            var targetGo = GameObject.Find(targetName);
            return targetGo.GetComponent<RectTransform>();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Taps are ignored until a big bubble arms tapForNextStep. The close is handed to
            // InvokeNextFrame rather than run inside the click handler.
            if (this.tapForNextStep)
            {
                this.soundService.PlaySfx(SoundId.UI_Generic);
                this.InvokeNextFrame(this.CloseOverlay);
            }
        }

        private void CloseOverlay()
        {
            // The overlay is deactivated before the lesson advances. Without nextStepOnClose it
            // simply closes and the lesson step stays the same.
            this.gameObject.SetActive(false);

            if (this.nextStepOnClose)
            {
                this.lessonService.NextLessonStep();
            }
        }
    }
}
