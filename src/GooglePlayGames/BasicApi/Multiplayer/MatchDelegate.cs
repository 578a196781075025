namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Delegate used to present a match to the user.
    /// </summary>
    /// <param name="match">The match to be presented.</param>
    /// <param name="shouldAutoLaunch">
    /// If set to <c>true</c>, the method should be called to start the game.
    /// If, on the other hand, <c>shouldAutoLaunch</c> is <c>false</c>, the method
    /// should display a prompt to the user asking whether they want to start
    /// playing.
    /// </param>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
