/*
 * Gameplay top bar showing the turns left and an item preview for the current level. It subscribes
 * to the TurnsLeft Updated event on enable and unsubscribes on disable. It redraws the count from
 * the model value rather than from the event argument.
 */
using Zenject;
using TMPro;

namespace Briletec
{
	public class GameplayTopBarView : PanelView
	{
		public TextMeshProUGUI TextRemainingTurns;
		public ItemPreviewWidget ItemPreviewWidget;
		[Inject] private GameplayModel gameplayModel;

		public GameplayTopBarView()
		{
		}

		void Awake()
		{
			viewName = PanelNameEnum.GameplayTopBar.ToString();
		}

		public override void EnableView()
		{
			gameplayModel.TurnsLeft.Updated += OnTurnsLeftUpdated;

			UpdateTurnsText();

            ItemPreviewWidget.FillList(gameplayModel.Level);
		}

		protected override void DisableView()
		{
			gameplayModel.TurnsLeft.Updated -= OnTurnsLeftUpdated;
		}

		private void OnTurnsLeftUpdated(int turns)
		{
			UpdateTurnsText();
		}

		private void UpdateTurnsText()
		{
			TextRemainingTurns.text = gameplayModel.TurnsLeft.Value.ToString();
		}
	}
}
