namespace Com.Google.Android.Gms.Games.Stats
{
	using UnityEngine;
	using Com.Google.Android.Gms.Common.Api;

	/// <summary>
	/// Google Play Games API Stats Interface
	/// </summary>
	public interface Stats
	{
		/// <summary>
		/// Method to load the stats for the currently signed in player
		/// </summary>
		/// <returns>The <see cref="Stats_LoadPlayerStatsResult"/>.</returns>
		/// <param name="apiClient">The <see cref="GoogleApiClient"/> to initiate the fetch.</param>
		/// <param name="forceReload">If set to <c>true</c> loads will attempt to force grab data from the network
		/// rather then relying on a cached version</param>
		PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient apiClient, bool forceReload);
	}

	/// <summary>
	/// This is the result type for a player stats load. Read the Status from getStatus before you
	/// use the PlayerStats it returns.
	/// </summary>
	public interface Stats_LoadPlayerStatsResult : Result
	{
		 /// <summary>
		 /// This may only be read when the status is OK, because otherwise the stats are not
		 /// loaded.
		 /// </summary>
		 PlayerStats getPlayerStats();
	}
}
