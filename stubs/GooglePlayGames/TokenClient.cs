// Stand-in for the Google Play Games plugin's TokenClient (GooglePlayGames), supplied for the plugin files kept in src/GooglePlayGames.
namespace GooglePlayGames
{
    /// <summary>Fetches sign-in tokens; nothing calls it.</summary>
    public interface TokenClient
    {
    }
}
