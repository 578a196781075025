// Stand-in for the Google Play Games plugin's PlayGamesClientConfiguration (GooglePlayGames.BasicApi), supplied for the plugin files kept in src/GooglePlayGames.
namespace GooglePlayGames.BasicApi
{
    /// <summary>Client options; the stand-in has none to set.</summary>
    public struct PlayGamesClientConfiguration
    {
    }
}
