namespace GooglePlayGames.BasicApi {
    /// <summary>
    /// Leaderboard time span enum, used when displaying leaderboards with the <see
    /// cref="IPlayGamesClient."/>
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// What is shown is daily leaderboard skill rank
        /// </summary>
        Daily = 0x1,

        /// <summary>
        /// What is shown is weekly leaderboard skill rank
        /// </summary>
        Weekly = 0x2,

        /// <summary>
        /// What is shown is all-time leaderboard skill rank
        /// </summary>
        AllTime = 0x3,
    }
}
