/*
 * Shows the leaderboard for a spot. The spot id is mapped to a leaderboard id, whose name fills
 * the title and which the list widget loads with the two given row prefab names.
 */
using UnityEngine;
using UnityEngine.UI;
using Briletec;
using TMPro;
using Zenject;

namespace Briletec
{
	public class SpotRankingLayerView : UIView
	{
		public TextMeshProUGUI LeaderboardNameText;
		public LeaderBoardListWidget LeaderBoardListWidget;

		[Inject]
		private LeaderboardService leaderboardService;

		public void SetProperties(SpotVO spotVO)
		{
			LeaderboardId leaderboardId = leaderboardService.GetSpotLeaderboardId (spotVO.Definition.Id);
			LeaderboardNameText.text = stringFactory.GetLeaderboardName (leaderboardId);
			LeaderBoardListWidget.SetProperties (leaderboardId, "RankingListItem", "RankingListItemPoints");
		}
	}
}
