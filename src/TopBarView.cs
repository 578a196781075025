/*
 * Main top bar showing the player's level, XP and XP progress, with buttons for settings,
 * achievements and ranking. It redraws the player info on enable and on each player-updated
 * signal. Tapping the avatar, the achievements button or the ranking button opens the popup
 * screen. There the player profile popup starts on its profile, achievements or ranking page.
 * Settings opens its popup directly through the popup signal.
 */
using Zenject;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

namespace Briletec
{
	public class TopBarView : PanelView, IPointerClickHandler
	{
		public OwnAvatarImage OwnAvatarImage;
		public TextMeshProUGUI PlayerLevelText;
		public TextMeshProUGUI PlayerXpText;
		public Slider XpProgressBar;
		public Button SettingsButton;
        public Button AchievementsButton;
		public Button RankingButton;

		[Inject] private PlayerService playerService;
		[Inject] private PlayerUpdatedSignal playerUpdatedSignal;

		public TopBarView()
		{
		}

		void Awake()
		{
			viewName = PanelNameEnum.TopBar.ToString();

			SettingsButton.onClick.AddListener(OnSettingsButton);
            AchievementsButton.onClick.AddListener(OnAchievementsButton);
			RankingButton.onClick.AddListener(OnRankingButton);
		}

		public override void EnableView()
		{
			playerUpdatedSignal.Listen(UpdatePlayerInfo);
			UpdatePlayerInfo();
		}

		protected override void DisableView()
		{
			playerUpdatedSignal.Unlisten(UpdatePlayerInfo);
		}

		private void UpdatePlayerInfo()
		{
			PlayerLevelText.text = L10N.FormatNumber(playerService.PlayerLevel);
			PlayerXpText.text = L10N.FormatNumber(playerService.Xp);
			// The bar runs from the XP at which this level started to the XP needed for the next
			// level, so it shows progress within the level. Example: thresholds of 100 and 250
			// with 175 XP fill it halfway.
			XpProgressBar.minValue = playerService.XpForThisLevel;
			XpProgressBar.maxValue = playerService.XpForNextLevel;
			XpProgressBar.value = playerService.Xp;
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			// rawPointerPress is the object that first received the press, so only taps on the
			// avatar itself open the profile; taps elsewhere on the bar do nothing.
			if (eventData.rawPointerPress == OwnAvatarImage.gameObject)
			{
				// Only the avatar tap plays a sound here; the button handlers below do not.
				soundService.PlaySfx(SoundId.UI_Generic);
				openScreenSignal.Fire(new OpenScreenSignal.Parameter(
					ScreenNameEnum.PopupScreen,
					new PopupScreenProperties(PopupNameEnum.PlayerProfilePopup, new PlayerProfilePopupProperties(PlayerProfilePopupProperties.StartScreenEnum.Profile))
				));
			}
		}

		private void OnSettingsButton()
		{
			// Settings goes through the popup signal, unlike the profile pages, which are opened
			// through the popup screen.
			openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.SettingsPopup, null));
		}

        private void OnAchievementsButton()
        {
            openScreenSignal.Fire(new OpenScreenSignal.Parameter(
                ScreenNameEnum.PopupScreen,
                new PopupScreenProperties(PopupNameEnum.PlayerProfilePopup, new PlayerProfilePopupProperties(PlayerProfilePopupProperties.StartScreenEnum.Achivements))
            ));
        }

		private void OnRankingButton()
		{
			openScreenSignal.Fire(new OpenScreenSignal.Parameter(
				ScreenNameEnum.PopupScreen,
				new PopupScreenProperties(PopupNameEnum.PlayerProfilePopup, new PlayerProfilePopupProperties(PlayerProfilePopupProperties.StartScreenEnum.Ranking))
			));
		}
	}
}
