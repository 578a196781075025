// Stand-in for Google Play services' GoogleApiClient (Com.Google.Android.Gms.Common.Api), supplied for the plugin files kept in src/Com.
namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>Connection to Play services; nothing uses it.</summary>
    public class GoogleApiClient
    {
    }
}
