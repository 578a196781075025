// Stand-in for the Google Play Games plugin's PlatformConfiguration (GooglePlayGames.Native.PInvoke), supplied for the plugin files kept in src/GooglePlayGames.
namespace GooglePlayGames.Native.PInvoke
{
    /// <summary>Native platform settings; nothing reads them.</summary>
    public abstract class PlatformConfiguration
    {
    }
}
