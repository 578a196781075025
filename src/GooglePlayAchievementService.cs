using GooglePlayGames;
using UnityEngine;

namespace Briletec
{
    /// <summary>
    /// Loads the signed-in player's Play Games achievements. Nothing waits for the answer, and
    /// nothing is loaded while nobody is signed in.
    /// </summary>
    public class GooglePlayAchievementService
    {
        public void LoadAchievements()
        {
            if (!PlayGamesPlatform.Instance.IsAuthenticated())
            {
                Debug.Log("Google Play achievements not loaded: not signed in");
                return;
            }

            PlayGamesPlatform.Instance.LoadAchievements(achievements =>
            {
                var unlocked = 0;
                foreach (var achievement in achievements)
                {
                    if (achievement.IsUnlocked)
                    {
                        unlocked++;
                    }
                }
                Debug.Log("Google Play achievements loaded: " + achievements.Length + ", unlocked: " + unlocked);
            });
        }
    }
}
