/*
 * Fills the ranking tab. The leaderboard is always the global ranking: its name is shown, and the
 * list widget loads it using the two given list-item names.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Briletec {
	public class RankingLayerView : UIView {
		public TextMeshProUGUI LeaderboardNameText;
		public LeaderBoardListWidget LeaderBoardListWidget;
		
		public void SetProperties() {
			var currentLeaderboardId = LeaderboardId.GlobalRanking;

			LeaderboardNameText.text = stringFactory.GetLeaderboardName(currentLeaderboardId);

			LeaderBoardListWidget.SetProperties(currentLeaderboardId, "RankingListItem", "RankingListItemPoints");
		}
	}
}
