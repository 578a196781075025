// Stand-in for the Google Play Games plugin's TurnBasedMatch (GooglePlayGames.BasicApi.Multiplayer), supplied for the plugin files kept in src/GooglePlayGames.
namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>A turn-based match; the game has no multiplayer, nothing reads it.</summary>
    public class TurnBasedMatch
    {
    }
}
