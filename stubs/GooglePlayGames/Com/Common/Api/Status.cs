// Stand-in for Google Play services' Status (Com.Google.Android.Gms.Common.Api), supplied for the plugin files kept in src/Com.
namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>Outcome of a Play services call; nothing reads its members.</summary>
    public class Status
    {
    }
}
