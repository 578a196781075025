// Stand-in for the Google Play Games plugin's Invitation (GooglePlayGames.BasicApi.Multiplayer), supplied for the plugin files kept in src/GooglePlayGames.
namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>A multiplayer invitation; the game has no multiplayer, nothing reads it.</summary>
    public class Invitation
    {
    }
}
