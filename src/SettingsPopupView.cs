/*
 * Drives the settings popup. Awake connects every button once: the music, sound-effect and
 * notification buttons toggle a setting in their service, while the others either fire
 * openPopupSignal to open another popup with no properties or hand off to socialService. After
 * each toggle the matching label is rewritten from the service's current state, so the text
 * follows the stored value rather than a local flag. SetProperties does not read its argument; it
 * refreshes the three labels and reports the opening under viewName to tracking.
 */
using DG.Tweening;
using Briletec;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class SettingsPopupView : PopupView
    {
        public Button CloseButton;
        public Button MusicButton;
        public Button SfxButton;
        public Button LanguageButton;
        public Button RateUsButton;
        public Button ShareButton;
        public Button CreditsButton;
        public Button FacebookPageButton;
        public Button TwitterPageButton;
        public Button NotificationsButton;
        public Button SupportButton;
        public Button PrivacyButton;
        public Button TermsButton;
        public GameObject GoogleLayer;
        public GameObject iOSLayer;
        public TextMeshProUGUI InfoText;

        [Inject] SocialService socialService;
        [Inject] ILocalNotificationService localNotificationService;
        [Inject] TrackingService trackingService;
        [Inject] PlayFabService playFabService;
        [Inject] CustomIdService customIdService;

        public SettingsPopupView()
        {
        }

        private void Awake()
        {
            // viewName is read by TrackOpenScreen in SetProperties, so it has to be set before
            // that call.
            viewName = PopupNameEnum.SettingsPopup.ToString();
            CloseButton.onClick.AddListener(Close);
            MusicButton.onClick.AddListener(OnMusicButton);
            SfxButton.onClick.AddListener(OnSfxButton);
            LanguageButton.onClick.AddListener(() => { openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.ChangeLanguagePopup, null)); });
            RateUsButton.onClick.AddListener(() => { openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.RatingPopup, null)); });
            ShareButton.onClick.AddListener(() => { socialService.GenericShareApp(); });
            CreditsButton.onClick.AddListener(() => { openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.CreditsPopup, null)); });
            FacebookPageButton.onClick.AddListener(() => { socialService.OpenFacebookPage(); });
            TwitterPageButton.onClick.AddListener(() => { socialService.OpenTwitterPage(); });
            SupportButton.onClick.AddListener(() => { socialService.OpenSupport(); });
            PrivacyButton.onClick.AddListener(() => { socialService.OpenPrivacyStatement(); });
            TermsButton.onClick.AddListener(() => { socialService.OpenTerms(); });
            NotificationsButton.onClick.AddListener(OnNotificationsButton);

            // The platform layer is fixed here to the Google variant; nothing in this class
            // switches to the iOS one.
            iOSLayer.SetActive(false);
            GoogleLayer.SetActive(true);
        }

        public override void SetProperties(IPopupProperties properties)
        {
            // The properties argument is never dereferenced, so null is accepted.
            RefreshSoundButtons();
            RefreshNotificationsButton();

            trackingService.TrackOpenScreen(viewName);
        }

        private void OnMusicButton()
        {
            soundService.ToggleMuteMusic();
            RefreshSoundButtons();
        }

        private void OnSfxButton()
        {
            soundService.ToggleMuteSfx();
            RefreshSoundButtons();
        }

        private void RefreshSoundButtons()
        {
            // Each label is the first active TextMeshProUGUI on the button or its children. The
            // flags are mute flags, so IsMusicMute true selects the Off text.
            MusicButton.GetComponentInChildren<TextMeshProUGUI>().text = soundService.IsMusicMute ? L10N.GetTextId("SettingsPopup_Music_Off") : L10N.GetTextId("SettingsPopup_Music_On");
            SfxButton.GetComponentInChildren<TextMeshProUGUI>().text = soundService.IsSfxMute ? L10N.GetTextId("SettingsPopup_SFX_Off") : L10N.GetTextId("SettingsPopup_SFX_On");
        }

        private void OnNotificationsButton()
        {
            localNotificationService.ToggleLocalNotifications();
            RefreshNotificationsButton();
        }

        private void RefreshNotificationsButton()
        {
            // Unlike the sound flags, this condition is positive: NotificationsEnabled true
            // selects the On text.
            NotificationsButton.GetComponentInChildren<TextMeshProUGUI>().text = localNotificationService.NotificationsEnabled ? L10N.GetTextId("SettingsPopup_Notifications_On") : L10N.GetTextId("SettingsPopup_Notifications_Off");
        }
    }
}
