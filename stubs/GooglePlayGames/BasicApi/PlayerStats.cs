// Stand-in for the Google Play Games plugin's PlayerStats (GooglePlayGames.BasicApi), supplied for the plugin files kept in src/GooglePlayGames.
namespace GooglePlayGames.BasicApi
{
    /// <summary>Statistics of the signed-in player; nothing reads them.</summary>
    public class PlayerStats
    {
    }
}
