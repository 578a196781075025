/*
 * Leaderboard keys valued from 1: global ranking, eleven Spot boards at 2 to 12, and success rate
 * at 13.
 */
namespace Briletec {
	public enum LeaderboardId {
		GlobalRanking = 1,
		Spot_100 = 2,
		Spot_101 = 3,
		Spot_102 = 4,
		Spot_103 = 5,
		Spot_104 = 6,
		Spot_105 = 7,
		Spot_106 = 8,
		Spot_107 = 9,
		Spot_108 = 10,
		Spot_109 = 11,
		Spot_110 = 12,
		SuccessRate = 13
	}
}
