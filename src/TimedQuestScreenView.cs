/*
 * Screen with three timed-quest tabs: the daily challenge in a grid layer, and daily and weekly
 * quests sharing a list layer. Awake sets the view name and wires up tab presses. EnableView
 * selects the daily challenge tab, sets the header, refreshes the complete markers and listens for
 * back, quest item and quest list signals, which DisableView removes. Each update re-evaluates all
 * three markers, and a marker shows when its category is complete and its rewards are collected.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class TimedQuestScreenView : ScreenView
    {
        public TabNavigation TabNavigation;
        public Button DailyChallangeButton;
        public Button DailyQuestButton;
        public Button WeeklyQuestButton;
        public GameObject DailyChallangeCompleteImage;
        public GameObject DailyQuestCompleteImage;
        public GameObject WeeklyQuestCompleteImage;
        public TimedQuestLayerView GridLayer;
        public TimedQuestLayerView ListLayer;

        [Inject] private BackButtonSignal backButtonSignal;
        [Inject] private TimedQuestService timedQuestService;
        [Inject] private TimedQuestItemUpdatedSignal timedQuestItemUpdatedSignal;
        [Inject] private TimedQuestListUpdatedSignal timedQuestListUpdatedSignal;

        private void Awake()
        {
            viewName = ScreenNameEnum.TimedQuestScreen.ToString();
            TabNavigation.Init(true);
            // Subscribed once here; EnableView and DisableView toggle the navigation but not this
            // handler.
            TabNavigation.TabButtonPressed += OnTabButtonPressed;
        }

        public override void EnableView()
        {
            TabNavigation.Enable();
            // Each enable starts on the daily challenge tab.
            TabNavigation.SelectTabButton(DailyChallangeButton);
            uiModel.FullscreenDialogHeader = L10N.GetTextId("TimedQuestScreen_Header");
            RefreshCompleteImages();
            backButtonSignal.Listen(OnBackButton);
            timedQuestItemUpdatedSignal.Listen(OnTimedQuestItemUpdated);
            timedQuestListUpdatedSignal.Listen(OnTimedQuestListUpdated);
        }

        protected override void DisableView()
        {
            TabNavigation.Disable();
            backButtonSignal.Unlisten(OnBackButton);
            timedQuestItemUpdatedSignal.Unlisten(OnTimedQuestItemUpdated);
            timedQuestListUpdatedSignal.Unlisten(OnTimedQuestListUpdated);
        }

        private void OnTimedQuestItemUpdated(TimedQuestItemVO timedQuestItemVO)
        {
            RefreshCompleteImages();
        }

        private void OnTimedQuestListUpdated(TimedQuestListVO timedQuestListVO)
        {
            RefreshCompleteImages();
        }

        private void RefreshCompleteImages()
        {
            // Markers are read from the service rather than from a signal payload, which lets both
            // update signals share this method.
            DailyChallangeCompleteImage.gameObject.SetActive(timedQuestService.IsTimedQuestCompleteAndRewardsCollected(TimedQuestCategoryEnum.DAILY_CHALLENGE));
            DailyQuestCompleteImage.gameObject.SetActive(timedQuestService.IsTimedQuestCompleteAndRewardsCollected(TimedQuestCategoryEnum.DAILY_QUEST));
            WeeklyQuestCompleteImage.gameObject.SetActive(timedQuestService.IsTimedQuestCompleteAndRewardsCollected(TimedQuestCategoryEnum.WEEKLY_QUEST));
        }
        private void OnTabButtonPressed(Button button)
        {
            // Both layers are hidden first, so a button matching none of the three leaves both
            // hidden.
            GridLayer.gameObject.SetActive(false);
            ListLayer.gameObject.SetActive(false);
            if(button == DailyChallangeButton)
            {
                GridLayer.gameObject.SetActive(true);
                GridLayer.SetProperties(TimedQuestCategoryEnum.DAILY_CHALLENGE);
            }
            else if(button == DailyQuestButton)
            {
                // Daily and weekly quests reuse ListLayer with a different category.
                ListLayer.gameObject.SetActive(true);
                ListLayer.SetProperties(TimedQuestCategoryEnum.DAILY_QUEST);
            }
            else if(button == WeeklyQuestButton)
            {
                ListLayer.gameObject.SetActive(true);
                ListLayer.SetProperties(TimedQuestCategoryEnum.WEEKLY_QUEST);
            }
        }

        private void OnBackButton()
        {
            // Back opens whichever screen the UI model holds as the current home screen.
            openScreenSignal.Fire(new OpenScreenSignal.Parameter(uiModel.CurrentHomeScreen, null));
        }
    }
}
