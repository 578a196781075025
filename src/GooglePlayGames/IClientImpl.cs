using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;
using System;

namespace GooglePlayGames
{
    /// <summary>
    /// Defines the internal contract used by <see cref="PlayGamesPlatform"/> to
    /// delegate platform-specific operations.
    /// </summary>
    internal interface IClientImpl
    {
	    PlatformConfiguration CreatePlatformConfiguration (PlayGamesClientConfiguration clientConfig);
	    TokenClient CreateTokenClient (bool reset);
	    /// <summary>
	    /// Takes a raw native API client pointer; the stats arrive through the callback, not a
	    /// return value.
	    /// </summary>
	    void GetPlayerStats (IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);
	    void SetGravityForPopups (IntPtr apiClient, Gravity gravity);
    }
}
