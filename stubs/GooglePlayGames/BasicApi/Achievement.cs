// Stand-in for the Google Play Games plugin's Achievement (GooglePlayGames.BasicApi), written for this project's callers.
namespace GooglePlayGames.BasicApi
{
    public class Achievement
    {
        public string Id;
        public bool IsUnlocked;
    }
}
