namespace GooglePlayGames.BasicApi.Events {
	/// <summary>
	/// The visibility an event can have.
	/// </summary>
	public enum EventVisibility
	{
		/// <summary>
		/// The event is hidden. It won't be shown to players, and no notifications will fire if
		/// progress is made.
		/// </summary>
		Hidden = 1,

		/// <summary>
		/// The event is revealed. It's visible to players, and notifications will fire if progress
		/// is made.
		/// </summary>
		Revealed = 2,
	}
}
