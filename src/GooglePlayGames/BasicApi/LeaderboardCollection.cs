namespace GooglePlayGames.BasicApi {
	/// <summary>
	/// Leaderboard collection to use when displaying leaderboards with <see
	/// cref="IPlayGamesClient."/>

	/// </summary>
	public enum LeaderboardCollection
	{
		/// <summary>
		/// The public skills-based ranking
		/// </summary>
		Public = 0x1,

		/// <summary>
		/// The social rank based on friendships
		/// </summary>
		Social = 0x2,
	}
}
