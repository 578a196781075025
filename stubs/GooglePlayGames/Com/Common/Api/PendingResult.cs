// Stand-in for Google Play services' PendingResult (Com.Google.Android.Gms.Common.Api), supplied for the plugin files kept in src/Com.
namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>A result still on its way; nothing waits on it.</summary>
    public abstract class PendingResult<R> where R : Result
    {
    }
}
