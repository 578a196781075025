// Stand-in for the PlayFab SDK's PlayFabSettings (PlayFab), written for this project's callers.
namespace PlayFab
{
    /// <summary>
    /// The title the client talks to. The game sets it once at start (InitEnvironmentStep); the
    /// stand-in refuses logins while it is empty, as the SDK does.
    /// </summary>
    public static class PlayFabSettings
    {
        public static string TitleId;
    }
}
