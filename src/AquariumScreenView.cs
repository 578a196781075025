/*
 * Shows the fish collection for one environment as two pooled card lists, one for caught fish and
 * one for fish still missing, under three environment tabs. On enable the screen asks the tab
 * navigation to select the tab for the active spot's environment. When no spot is active, it uses
 * the current spot's environment. The lists are rebuilt in OnTabButtonPressed when the tab
 * navigation reports a pressed button: that method maps the button to a category and refills both
 * lists. Each rebuild, and each disable, first returns all pooled cards, so cards from an earlier
 * tab never pile up. The back button goes to whatever home screen the UI model has recorded.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class AquariumScreenView : ScreenView
    {
        [Inject] BackButtonSignal backButtonSignal;
        [Inject] FishService fishService;
        [Inject] SpotService spotService;
        [Inject] GameplayModel gameplayModel;

        public TabNavigation TabNavigation;
        public Button TropicalButton;
        public Button ForestButton;
        public Button ArcticButton;

        public GameObject ListContainer;

        public TextMeshProUGUI HeaderHaveText;
        public TextMeshProUGUI HeaderMissingText;

        public GameObject HaveList;
        public GameObject MissingList;

        void Awake()
        {
            viewName = ScreenNameEnum.AquariumScreen.ToString();

            // Subscribed once in Awake rather than in EnableView, so enabling the screen many
            // times does not add duplicate handlers.
            TabNavigation.Init(true);
            TabNavigation.TabButtonPressed += OnTabButtonPressed;
        }

        public override void EnableView()
        {
            TabNavigation.Enable();

            uiModel.FullscreenDialogHeader = L10N.GetTextId("AquariumScreen_Header");
            backButtonSignal.Listen(OnBackButton);
            // ActiveSpotVO takes precedence, and the spot service's current spot is used only when
            // it is null.
            SelectEnvironment(gameplayModel.ActiveSpotVO != null ? gameplayModel.ActiveSpotVO.Definition.EnvironmentCategory : spotService.GetCurrentSpot().Definition.EnvironmentCategory);
        }

        protected override void DisableView()
        {
            ClearList();

            TabNavigation.Disable();
            backButtonSignal.Unlisten(OnBackButton);
        }

        void SetCurrentSelection(EnvironmentCategoryEnum environmentCategory)
        {
            FillCardList(environmentCategory);
        }

        void FillCardList(EnvironmentCategoryEnum environmentCategory)
        {
            // Returns the cards of the previously shown category before new ones are added under
            // the same parents.
            ClearList();

            var fishHaveList = fishService.GetFishList(environmentCategory);
            // Keeps unlocked fish and sorts them ascending by rarity. OrderBy is stable, so fish
            // of equal rarity keep the order the service returned.
            fishHaveList = fishHaveList.FindAll(f => f.CollectionCard.IsUnlocked).OrderBy(f => f.Definition.Rarity).ToList();

            foreach (FishVO fishVO in fishHaveList)
            {
                var go = objectPool.GetPooledObject("ui", "FishCardHave");
                go.transform.SetParent(HaveList.transform, false);
                // Caught-fish cards are renamed with the fish id so each can be found by name in
                // the hierarchy. Missing cards keep the name the pool gave them.
                go.name = "FishCardHave_" + fishVO.Definition.Id;
                var fishCardView = go.GetComponent<FishCardHaveView>();
                fishCardView.SetProperties(fishVO);
            }

            // The list is fetched again and filtered on the opposite boolean, so the two lists
            // split every fish the service returns for this category between them.
            var fishMissingList = fishService.GetFishList(environmentCategory);
            fishMissingList = fishMissingList.FindAll(f => f.CollectionCard.IsUnlocked == false).OrderBy(f => f.Definition.Rarity).ToList();

            foreach (FishVO fishVO in fishMissingList)
            {
                var go = objectPool.GetPooledObject("ui", "FishCardMissing");
                go.transform.SetParent(MissingList.transform, false);
                var fishCardView = go.GetComponent<FishCardMissingView>();
                fishCardView.SetProperties(fishVO);
            }

            // Scrolls the container back to the top for the new category.
            ListContainer.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

            // Example: 3 unlocked and 5 locked fish give a total of 8, so the headers show
            // counters of 3 with max 8 and 5 with max 8, formatted by the Common_CounterWithMax
            // text.
            int numFishSpot = fishHaveList.Count + fishMissingList.Count;

            HeaderHaveText.text = stringFactory.GetFishEnvironmentName(environmentCategory) + " " + L10N.GetTextId("Common_CounterWithMax", fishHaveList.Count, numFishSpot);
            HeaderMissingText.text = L10N.GetTextId("AquariumScreen_HeaderMissingText") + " " + L10N.GetTextId("Common_CounterWithMax", fishMissingList.Count, numFishSpot);
        }

        void ClearList()
        {
            objectPool.ReturnAllPooledClildren(HaveList);
            objectPool.ReturnAllPooledClildren(MissingList);

            // Also resetting here means a disabled screen starts at the top when it next opens.
            ListContainer.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }

        void SelectEnvironment(EnvironmentCategoryEnum environmentCategoryEnum)
        {
            // A category other than these three leaves the tab selection as it was.
            switch (environmentCategoryEnum)
            {
                case EnvironmentCategoryEnum.TROPICAL:
                    TabNavigation.SelectTabButton(TropicalButton);
                    break;

                case EnvironmentCategoryEnum.FOREST:
                    TabNavigation.SelectTabButton(ForestButton);
                    break;

                case EnvironmentCategoryEnum.ARCTIC:
                    TabNavigation.SelectTabButton(ArcticButton);
                    break;
            }
        }

        void OnTabButtonPressed(Button button)
        {
            // A button that matches none of the three fields is ignored and the lists stay
            // unchanged.
            if (button == TropicalButton)
            {
                SetCurrentSelection(EnvironmentCategoryEnum.TROPICAL);
            }
            else if (button == ForestButton)
            {
                SetCurrentSelection(EnvironmentCategoryEnum.FOREST);
            }
            else if (button == ArcticButton)
            {
                SetCurrentSelection(EnvironmentCategoryEnum.ARCTIC);
            }
        }

        void OnBackButton()
        {
            openScreenSignal.Fire(new OpenScreenSignal.Parameter(uiModel.CurrentHomeScreen));
        }
    }
}
