/*
 * Shows the tackle box with one tab per environment category and a single EquipmentSetItemView for
 * the chosen category. EnableView enables the tabs, sets the header and listens for back. It then
 * selects the tab for the active spot's environment, or the current spot's environment when there
 * is no active spot. Pressed tabs reach OnTabButtonPressed, which maps the button to its category
 * and binds that category's equipment set.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class TackleBoxScreenView : ScreenView
    {
        public TabNavigation TabNavigation;

        public Button TropicalButton;
        public Button ForestButton;
        public Button ArcticButton;

        [Inject]
        BackButtonSignal backButtonSignal;
        [Inject]
        EquipmentService equipmentService;
        [Inject]
        SpotService spotService;
        [Inject]
        GameplayModel gameplayModel;

        public EquipmentSetItemView EquipmentSetItemView;

        void Awake()
        {
            viewName = ScreenNameEnum.TackleBoxScreen.ToString();
            // The tab event is subscribed here in Awake, not on each enable, so enabling the
            // screen again does not add the handler a second time.
            TabNavigation.Init(true);
            TabNavigation.TabButtonPressed += OnTabButtonPressed;
		}

        public override void EnableView()
        {
            TabNavigation.Enable();

            uiModel.FullscreenDialogHeader = L10N.GetTextId("TackleBoxScreen_Header");
            backButtonSignal.Listen(OnBackButton);
            SelectEnvironment(
                gameplayModel.ActiveSpotVO != null ? gameplayModel.ActiveSpotVO.Definition.EnvironmentCategory : 
                    spotService.GetCurrentSpot().Definition.EnvironmentCategory
                );
        }

        protected override void DisableView()
        {
            TabNavigation.Disable();
            backButtonSignal.Unlisten(OnBackButton);
        }

        void SelectEnvironmentCategory(EnvironmentCategoryEnum environmentCategoryEnum)
        {
            // Only the tab handler calls this, so the shown set follows the tab selection.
            EquipmentSetItemView.SetProperties(equipmentService.GetEquipmentSetForEnvironment(environmentCategoryEnum));
        }

        void SelectEnvironment(EnvironmentCategoryEnum environmentCategoryEnum)
        {
            // A category other than these three selects no tab and leaves the set view as it was.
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
            // A button that is none of the three is ignored.
            if (button == TropicalButton)
            {
                SelectEnvironmentCategory(EnvironmentCategoryEnum.TROPICAL);
            }
            else if (button == ForestButton)
            {
                SelectEnvironmentCategory(EnvironmentCategoryEnum.FOREST);
            }
            else if (button == ArcticButton)
            {
                SelectEnvironmentCategory(EnvironmentCategoryEnum.ARCTIC);
            }
        }

        void OnBackButton()
        {
            // Back goes to the home screen that uiModel currently names, but only while no
            // fullscreen popup is counted as active.
            if (uiModel.ActiveFullscreenPopups == 0)
            {
                openScreenSignal.Fire(new OpenScreenSignal.Parameter(uiModel.CurrentHomeScreen, null));
            }
        }
    }
}
