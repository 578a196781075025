/*
 * Button holding a leaderboard id; assigning any id, whatever its value, hides the button's
 * GameObject.
 */
using UnityEngine;

namespace Briletec
{
	public class GameCenterLeaderboardButton : DefaultButton
	{
		private LeaderboardId leaderboardId;

		public LeaderboardId LeaderboardId 
		{ 
			get 
			{ 
				return leaderboardId; 
			} 
			set 
			{ 
				leaderboardId = value;
				gameObject.SetActive(false);
			} 
		}
	}
}
