// Stand-in for the Unity engine's social platform API (UnityEngine.SocialPlatforms); the game only names the namespace, so it holds one plain type.
namespace UnityEngine.SocialPlatforms
{
    public enum TimeScope
    {
        Today = 0,
        Week = 1,
        AllTime = 2
    }
}
