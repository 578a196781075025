using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Represents a delegate to be called by the games when an invitation is received.
    /// </summary>
    /// <param name="invitation">The <see cref="Invitation"/> received.</param>
    /// <param name="shouldAutoAccept">
    /// Flag stating whether the invitation should auto-accepted.
    /// If false, the user displays a prompt so that they can accept it. In electing
    /// to launch the game, call <see cref="TurnBasedMultiplayer.AcceptInvitation"/>
    /// with the <see cref="Invitation"/>.
    /// </param>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
