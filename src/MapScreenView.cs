/*
 * World map home screen. On enable it records itself as the home screen and starts the map music
 * and ambient sound. The first time, it also creates the world map prefab and centres it on the
 * current spot. It then shows the map and subscribes to the popup-count and phone back button
 * signals. Disabling hides the map but keeps it for the next enable. While fullscreen popups are
 * open, the map object is deactivated and ambient sound stops. The phone back button offers to
 * quit the application.
 */
using UnityEngine;
using Zenject;

namespace Briletec
{
    public class MapScreenView : ScreenView
    {
        [Inject] FullscreenPopupCountChangedSignal fullscreenPopupCountChangedSignal;
        [Inject] SpotService spotService;
        [Inject] CenterSpotSignal centerSpotSignal;
        [Inject] ApplicationService applicationService;
        [Inject] PhoneBackButtonPressedSignal phoneBackButtonPressedSignal;

        WorldMapView worldMapView;

        void Awake()
        {
            viewName = ScreenNameEnum.MapScreen.ToString();
        }

        public override void EnableView()
        {
            uiModel.CurrentHomeScreen = ScreenNameEnum.MapScreen;

            StartBackgroundMusic();
            StartAmbientSound();

            // The map is created and centred only once, and later enables reuse it without firing
            // the centre signal again.
            if (worldMapView == null)
            {
                worldMapView = prefabFactory.Create("ui", "WorldMapPrefab").GetComponent<WorldMapView>();
                worldMapView.Init();
                centerSpotSignal.Fire(new CenterSpotSignal.Parameter(spotService.GetCurrentSpot().Definition.Id));
            }

            worldMapView.Show();
            fullscreenPopupCountChangedSignal.Listen(OnFullscreenPopupCountChanged);
            phoneBackButtonPressedSignal.Listen(OnPhoneBackButtonPressed);
        }

        protected override void DisableView()
        {
            fullscreenPopupCountChangedSignal.Unlisten(OnFullscreenPopupCountChanged);
            phoneBackButtonPressedSignal.Unlisten(OnPhoneBackButtonPressed);
            StopAmbientSound();

            if (worldMapView != null)
            {
                worldMapView.Hide();
            }
        }

        void OnPhoneBackButtonPressed()
        {
            // Shows the quit question only when uiModel.ArePopupsOpen() returns false.
            if (!uiModel.ArePopupsOpen())
            {
                // OnSelectQuit is handed to the question popup and is the only path to
                // QuitApplication in this screen.
                openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.AlertQuestionPopup, new AlertQuestionPopupProperties(L10N.GetTextId("Common_Attention"), L10N.GetTextId("QuitApplocationPopup_Copy"), OnSelectQuit)));
            }
        }

        void OnSelectQuit()
        {
            applicationService.QuitApplication();
        }

        void OnFullscreenPopupCountChanged(FullscreenPopupCountChangedSignal.Parameter parameter)
        {
            // Hides the map while any fullscreen popup is open; for example, a count of 1
            // deactivates it and a return to 0 activates it again.
            worldMapView.gameObject.SetActive(parameter.Count == 0);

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
            soundService.PlayMusic(SoundId.MU_WorldMap);
        }

        void StartAmbientSound()
        {
            soundService.PlayAmbient(SoundId.AM_WorldMap);
        }

        void StopAmbientSound()
        {
            soundService.StopAmbient(SoundId.AM_WorldMap);
        }
    }
}
