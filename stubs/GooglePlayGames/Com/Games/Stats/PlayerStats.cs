// Stand-in for Google Play services' PlayerStats (Com.Google.Android.Gms.Games.Stats), supplied for the plugin files kept in src/Com.
namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>Statistics of the signed-in player; nothing reads them.</summary>
    public interface PlayerStats
    {
    }
}
