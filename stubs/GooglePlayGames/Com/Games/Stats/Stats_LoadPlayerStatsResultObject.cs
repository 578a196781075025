// Stand-in for Google Play services' Stats_LoadPlayerStatsResultObject (Com.Google.Android.Gms.Games.Stats), supplied for the plugin files kept in src/Com.
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>A loaded player-stats result: its status and the stats.</summary>
    public class Stats_LoadPlayerStatsResultObject : Stats_LoadPlayerStatsResult
    {
        readonly Status status;
        readonly PlayerStats playerStats;

        public Stats_LoadPlayerStatsResultObject(Status status, PlayerStats playerStats)
        {
            this.status = status;
            this.playerStats = playerStats;
        }

        public Status getStatus()
        {
            return status;
        }

        public PlayerStats getPlayerStats()
        {
            return playerStats;
        }
    }
}
