// Stand-in for the PlayFab SDK's statistic and leaderboard models (PlayFab.ClientModels), written for this project's callers.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    /// <summary>
    /// Unlike the SDK, StatisticValue and StatisticUpdate here have no Version field, so no
    /// statistic version can be read or named.
    /// </summary>
    public class StatisticValue
    {
        public string StatisticName;
        public int Value;
    }

    public class StatisticUpdate
    {
        public string StatisticName;
        public int Value;
    }

    public class UpdatePlayerStatisticsRequest
    {
        public List<StatisticUpdate> Statistics;
    }

    public class UpdatePlayerStatisticsResult
    {
    }

    /// <summary>
    /// Only two of the SDK's Show flags exist here.
    /// </summary>
    public class PlayerProfileViewConstraints
    {
        public bool ShowDisplayName;
        public bool ShowAvatarUrl;
    }

    public class PlayerProfileModel
    {
        public string DisplayName;
        public string AvatarUrl;
    }

    public class GetLeaderboardRequest
    {
        public string StatisticName;
        public int StartPosition;
        public int? MaxResultsCount;
        public PlayerProfileViewConstraints ProfileConstraints;
    }

    public class GetLeaderboardAroundPlayerRequest
    {
        /// <summary>Null centres on the logged-in player.</summary>
        public string PlayFabId;
        public string StatisticName;
        public int? MaxResultsCount;
        public PlayerProfileViewConstraints ProfileConstraints;
    }

    public class PlayerLeaderboardEntry
    {
        public string PlayFabId;
        public string DisplayName;
        /// <summary>Zero-based rank.</summary>
        public int Position;
        public int StatValue;
        /// <summary>Filled as the request's ProfileConstraints ask.</summary>
        public PlayerProfileModel Profile;
    }

    public class GetLeaderboardResult
    {
        public List<PlayerLeaderboardEntry> Leaderboard;
    }

    public class GetLeaderboardAroundPlayerResult
    {
        public List<PlayerLeaderboardEntry> Leaderboard;
    }
}
