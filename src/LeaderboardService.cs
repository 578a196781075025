/*
 * Keeps an in-memory best score for each LeaderboardId, and the getters read the same dictionary.
 * SubmitLeaderBoardScore stores a value only when it beats the cached one, then fires
 * LeaderBoardScoreChangedSignal. GetSpotLeaderboardId maps numeric spot ids to their leaderboard
 * enum values.
 */
using System.Collections.Generic;
using Zenject;

namespace Briletec
{
    public class LeaderboardService
    {
        [Inject]
        LeaderBoardScoreChangedSignal leaderBoardScoreChangedSignal;

        public readonly Dictionary<LeaderboardId, int> leaderboardCache = new Dictionary<LeaderboardId, int>();

        public bool HasCurrentScoreForLeaderboard(LeaderboardId leaderboardId)
        {
            return leaderboardCache.ContainsKey(leaderboardId);
        }

        public int GetCurrentScoreForLeaderboard(LeaderboardId leaderboardId)
        {
            // A missing id leaves score at int's default, so a leaderboard that is not cached
            // reads as 0.
            leaderboardCache.TryGetValue(leaderboardId, out var score);
            return score;
        }

        public void SubmitLeaderBoardScore(LeaderboardId leaderboardId, int value)
        {
            if (value == 0)
            {
                return;
            }

            var currentValue = GetCurrentScoreForLeaderboard(leaderboardId);

            // Because a missing entry reads as 0, a negative first score is never stored. With 50
            // cached, submitting 40 does nothing, while 60 replaces it and fires the signal.
            if (value > currentValue)
            {
                leaderboardCache[leaderboardId] = value;
                leaderBoardScoreChangedSignal.Fire(new LeaderBoardScoreChangedSignal.Parameter(leaderboardId, value));
            }
        }

        public LeaderboardId GetSpotLeaderboardId(int spotId)
        {
            switch (spotId)
            {
                case 100:
                    return LeaderboardId.Spot_100;
                case 101:
                    return LeaderboardId.Spot_101;
                case 102:
                    return LeaderboardId.Spot_102;
                case 103:
                    return LeaderboardId.Spot_103;
                case 104:
                    return LeaderboardId.Spot_104;
                case 105:
                    return LeaderboardId.Spot_105;
                case 106:
                    return LeaderboardId.Spot_106;
                case 107:
                    return LeaderboardId.Spot_107;
                case 108:
                    return LeaderboardId.Spot_108;
                case 109:
                    return LeaderboardId.Spot_109;
                case 110:
                    return LeaderboardId.Spot_110;
                default:
                    // Spot ids outside 100 through 110 get the enum's zero value rather than an
                    // error.
                    return default(LeaderboardId);
            }
        }
    }
}
