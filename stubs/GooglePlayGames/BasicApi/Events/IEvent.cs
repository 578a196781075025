// Stand-in for the Google Play Games plugin's IEvent (GooglePlayGames.BasicApi.Events), supplied for the plugin files kept in src/GooglePlayGames.
namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>A Play Games event; nothing reads its members.</summary>
    public interface IEvent
    {
    }
}
