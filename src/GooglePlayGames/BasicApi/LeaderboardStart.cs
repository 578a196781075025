namespace GooglePlayGames.BasicApi {
	/// <summary>
	/// Leaderboard start enum, used when displaying leaderboards with the <see
	/// cref="IPlayGamesClient."/>

	/// </summary>
	public enum LeaderboardStart
	{
		/// <summary>
		/// Start rank is the top scores;
		/// </summary>
		TopScores = 0x1,

		/// <summary>
		/// Start rank is centered on the player
		/// </summary>
		PlayerCentered = 0x2,
	}
}
