/*
 * Bottom bar used during gameplay at a spot. On enable it points the spot-quest button at the
 * active spot and binds the dynamite and sonar booster widgets to their booster data. The back
 * button does not leave the spot directly but opens the pause popup.
 */
using Zenject;
using UnityEngine.UI;

namespace Briletec
{
	public class GameplayBottomBarView : PanelView
	{
        [Inject] private GameplayModel gameplayModel;
        [Inject] private BoosterService boosterService;

		public Button BackButton;
		public SpotQuestButton SpotQuestButton;
        public BoosterElementView DynamiteBoosterView;
        public BoosterElementView SonarBoosterView;

		public GameplayBottomBarView()
		{
		}

		void Awake()
		{
			viewName = PanelNameEnum.GameplayBottomBar.ToString();

            BackButton.onClick.AddListener(OnBackButton);
		}

		public override void EnableView()
		{
			// Reads the active spot from the gameplay model, so a spot must be active when the bar
			// is enabled.
			SpotQuestButton.SpotId = gameplayModel.ActiveSpotVO.Definition.Id;

            DynamiteBoosterView.SetProperties(boosterService.GetBooster(BoosterType.DYNAMITE));
            SonarBoosterView.SetProperties(boosterService.GetBooster(BoosterType.SONAR));
		}

		private void OnBackButton()
		{
			openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.PauseSpotPopup, null));
		}
	}
}
