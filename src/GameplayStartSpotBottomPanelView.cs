/*
 * Bottom panel shown before fishing at a spot starts. The start button fires the cast mini-game
 * signal. On enable, the bait selection uses the equipment set for the active spot's environment,
 * and the spot-quest button is tied to that spot.
 */
using Zenject;
using UnityEngine.UI;

namespace Briletec
{
	public class GameplayStartSpotBottomPanelView : PanelView
	{
		public Button StartButton;
		public SpotQuestButton SpotQuestButton;
		public ConsumableSelectionWidget ConsumableSelectionWidget;

		[Inject] private GameplayModel gameplayModel;	
		[Inject] private EquipmentService equipmentService;
		[Inject] private StartCastMiniGameSignal startCastMiniGameSignal;

		public GameplayStartSpotBottomPanelView()
		{
		}

		void Awake()
		{
			viewName = PanelNameEnum.GameplayStartSpotBottomPanel.ToString();

			StartButton.onClick.AddListener(startCastMiniGameSignal.Fire);
		}

		public override void EnableView()
		{
			// Equipment sets are looked up by environment category, so the bait offered depends on
			// the environment of the active spot.
			var equipmentSetVO = equipmentService.GetEquipmentSetForEnvironment(gameplayModel.ActiveSpotVO.Definition.EnvironmentCategory);
			ConsumableSelectionWidget.SetProperties(equipmentSetVO, EquipmentTypeEnum.BAIT);

			SpotQuestButton.SpotId = gameplayModel.ActiveSpotVO.Definition.Id;
		}
	}
}
