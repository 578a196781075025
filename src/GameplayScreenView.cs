/*
 * Drives the gameplay screen for a spot through signals. On enable it records itself as the home
 * screen, starts the sounds, subscribes its handlers and fires the init-spot signal, which it
 * handles itself. OnInitSpot creates the grid and catch-mode prefabs the first time and only
 * clears the grid after that; it then shows the pre-level panels and listens to the back button.
 * OnStartLevel switches to the in-level panels and stops listening to back. A catch-mode start
 * hides the grid and opens the catch popup. A catch result without retry brings back the grid, the
 * music and the stored panels. Disabling unsubscribes everything and destroys both prefabs.
 */
using UnityEngine;
using Zenject;

namespace Briletec
{
    public class GameplayScreenView : ScreenView
    {
		[Inject] BackButtonSignal backButtonSignal;
        [Inject] InitSpotSignal initSpotSignal;
        [Inject] CloseSpotSignal closeSpotSignal;
        [Inject] StartLevelSignal startLevelSignal;
        [Inject] StartCatchModeSignal startCatchModeSignal;
        [Inject] CatchFishResultSignal catchFishResultSignal;

        [Inject] LevelSummarySignal levelSummarySignal;
        [Inject] EnableClickBlockerSignal enableClickBlockerSignal;
        [Inject] GameplayModel gameplayModel;
        [Inject] PlayerService playerService;
        [Inject] EquipmentService equipmentService;

        [Inject] FullscreenPopupCountChangedSignal fullscreenPopupCountChangedSignal;

        GridView gridView;
        CatchModeView catchModeView;

        void Awake()
        {
            viewName = ScreenNameEnum.GameplayScreen.ToString();
        }

        public override void EnableView()
        {
            // Recorded so that screens whose back button opens uiModel.CurrentHomeScreen return to
            // this screen.
            uiModel.CurrentHomeScreen = ScreenNameEnum.GameplayScreen;

            StartAmbientSound();
            StartBackgroundMusic();

            // The listeners are attached before initSpotSignal.Fire below, so OnInitSpot is
            // already subscribed when the signal fires.
            initSpotSignal.Listen(OnInitSpot);
            startLevelSignal.Listen(OnStartLevel);
            startCatchModeSignal.Listen(OnStartCatchMode);
            catchFishResultSignal.Listen(OnCatchFishResult);

            levelSummarySignal.Listen(OnLevelSummary);

            fullscreenPopupCountChangedSignal.Listen(OnFullscreenPopupCountChanged);

            enableClickBlockerSignal.Fire(new EnableClickBlockerSignal.ClickBlockerProperties(false));
            initSpotSignal.Fire();
        }

        protected override void DisableView()
        {
            StopAmbientSound();

            initSpotSignal.Unlisten(OnInitSpot);
            startLevelSignal.Unlisten(OnStartLevel);
            startCatchModeSignal.Unlisten(OnStartCatchMode);
            catchFishResultSignal.Unlisten(OnCatchFishResult);

            levelSummarySignal.Unlisten(OnLevelSummary);

            // Back is also removed here because OnInitSpot may have added it and no OnStartLevel
            // has removed it since.
            backButtonSignal.Unlisten(OnBackButton);

            fullscreenPopupCountChangedSignal.Unlisten(OnFullscreenPopupCountChanged);

            // Under Unity's equality, destroyed objects compare equal to null once destruction
            // completes, so a later OnInitSpot sees gridView as null and builds fresh prefabs.
            DisposePrefabs();

            enableClickBlockerSignal.Fire(new EnableClickBlockerSignal.ClickBlockerProperties(false));
        }

        void OnLevelSummary(LevelSummarySignal.Parameter parameter)
        {
            enableClickBlockerSignal.Fire(new EnableClickBlockerSignal.ClickBlockerProperties(false));
            openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.LevelSummaryPopup, new LevelSummaryPopupProperties(parameter.RetrySpot)));
        }

        void InitPrefabs(SpotVO spotVO)
        {
            gridView =  prefabFactory.Create("ui", "GridPrefab").GetComponent<GridView>();
            // The grid size comes from BalancingValues.COLUMNS and BalancingValues.ROWS, and its
            // look comes from the spot's environment.
            gridView.InitGrid(spotVO.Definition.EnvironmentCategory, BalancingValues.COLUMNS, BalancingValues.ROWS);

            catchModeView = prefabFactory.Create("ui", "CatchModePrefab").GetComponent<CatchModeView>();
            // Catch mode starts inactive, and OnStartCatchMode shows it later.
            catchModeView.gameObject.SetActive(false);
            catchModeView.InitEnvironment(spotVO.Definition.EnvironmentCategory);
        }

        void DisposePrefabs()
        {
            // Both fields stay null when no spot was initialised, so each is checked before it is
            // destroyed.
            if (gridView != null && gridView.gameObject != null)
            {
                Destroy(gridView.gameObject);
            }

            if (catchModeView != null && catchModeView.gameObject != null)
            {
                Destroy(catchModeView.gameObject);
            }
        }

        void OnInitSpot()
        {
            // Prefabs are built only while gridView is null. Later inits in the same enable cycle
            // reuse them and only clear the grid.
            if (gridView == null)
            {
                InitPrefabs(gameplayModel.ActiveSpotVO);
            }
            else
            {
                gridView.ClearGrid();
            }
            // ActivePanels is rebuilt from scratch. OnCatchFishResult later sends whatever list is
            // stored, so these assignments decide which panels return after catch mode.
            ActivePanels.Clear();
            ActivePanels.Add(PanelNameEnum.GameplayStartSpotTopPanel);
            ActivePanels.Add(PanelNameEnum.GameplayStartSpotBottomPanel);
            ActivePanels.Add(PanelNameEnum.ActivityChestPanel);
            ActivePanels.Add(PanelNameEnum.BottomBarPanel);
            openPanelsSignal.Fire(ActivePanels);
            // Back is listened to only in the pre-level state, and OnStartLevel removes it again.
            backButtonSignal.Listen(OnBackButton);
        }

        void OnStartLevel(GeneratedLevel level)
        {
            backButtonSignal.Unlisten(OnBackButton);

            ActivePanels.Clear();
            ActivePanels.Add(PanelNameEnum.GameplayTopBar);
            ActivePanels.Add(PanelNameEnum.GameplayBottomBar);
            openPanelsSignal.Fire(ActivePanels);

            enableClickBlockerSignal.Fire(new EnableClickBlockerSignal.ClickBlockerProperties(false));
        }

        void OnStartCatchMode(FishLevelItem fishLevelItem)
        {
            gridView.Hide();
            catchModeView.Show();
            // Catch-mode state in the model is reset before the popup opens with the equipment set
            // for the active spot's environment.
            gameplayModel.ResetCatchMode();
            CatchModePopupProperties catchModePopupProperties = new CatchModePopupProperties(fishLevelItem, equipmentService.GetEquipmentSetForEnvironment(gameplayModel.ActiveSpotVO.Definition.EnvironmentCategory), gameplayModel.ActiveSpotVO);
            openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.CatchModePopup, catchModePopupProperties));
        }

        void OnCatchFishResult(CatchFishResultSignal.CatchFishResultVO catchFishResultVO)
        {
            // When a retry is requested, nothing is restored and catch mode stays on screen.
            if (!catchFishResultVO.RetryCatch)
            {
                StartBackgroundMusic();
                StartAmbientSound();
                catchModeView.Hide();
                gridView.Show();
                // Sends the stored ActivePanels again: the in-level panels if OnStartLevel ran
                // after the last init.
                openPanelsSignal.Fire(ActivePanels);
            }
        }

		void OnBackButton()
        {
            // While a fullscreen popup is open, a back press does not close the spot.
            if (uiModel.ActiveFullscreenPopups == 0)
            {
                closeSpotSignal.Fire();
            }
        }

        void OnFullscreenPopupCountChanged(FullscreenPopupCountChangedSignal.Parameter parameter)
        {
            // Ambient sound plays only while the fullscreen popup count is zero.
            if (parameter.Count == 0)
            {
                StartAmbientSound();
            }
            else
            {
                StopAmbientSound();
            }
        }

        void StartBackgroundMusic()
        {
            // Music is chosen by the active spot's environment category.
            soundService.PlayMusic(SoundId.GetEnvironmentMusid(gameplayModel.ActiveSpotVO.Definition.EnvironmentCategory));
        }

        void StartAmbientSound()
        {
            soundService.PlayAmbient(SoundId.AM_Gameplay);
        }

        void StopAmbientSound()
        {
            soundService.StopAmbient(SoundId.AM_Gameplay);
        }
    }
}
