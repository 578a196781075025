/*
 * Backend that supplies leaderboard data: PlayFab or Google Play.
 */
namespace Briletec {
    public enum LeaderboardSourceEnum { PlayFab, GooglePlay }
}
