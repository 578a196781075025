// Stand-in for the Google Play Games plugin's EndpointDetails (GooglePlayGames.BasicApi.Nearby), supplied for the plugin files kept in src/GooglePlayGames.
namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>A discovered nearby endpoint; nothing reads it.</summary>
    public struct EndpointDetails
    {
    }
}
