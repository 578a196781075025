// Stand-in for the Google Play Games plugin's CommonStatusCodes (GooglePlayGames.BasicApi), supplied for the plugin files kept in src/GooglePlayGames.
namespace GooglePlayGames.BasicApi
{
    /// <summary>Outcome of a Play services call.</summary>
    public enum CommonStatusCodes
    {
        Success,
        SignInRequired,
        InternalError
    }
}
