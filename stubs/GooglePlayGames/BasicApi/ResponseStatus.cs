// Stand-in for the Google Play Games plugin's ResponseStatus (GooglePlayGames.BasicApi), supplied for the plugin files kept in src/GooglePlayGames.
namespace GooglePlayGames.BasicApi
{
    /// <summary>Outcome of a plugin request.</summary>
    public enum ResponseStatus
    {
        Success,
        NotAuthorized,
        InternalError
    }
}
