/*
 * Reads the device's ANDROID_ID through Unity's Java bridge. It takes the current activity from
 * UnityPlayer, gets that activity's ContentResolver, and passes it with the ANDROID_ID key to
 * Settings.Secure.getString.
 */
using UnityEngine;

namespace Briletec {
    public static class AndroidIdRetriever {
        public static string Retrieve() {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaObject contentResolver = jo.Call<AndroidJavaObject>("getContentResolver");
            AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
            string androidIdKey = secure.GetStatic<string>("ANDROID_ID");
            string androidID = secure.CallStatic<string>("getString", contentResolver, androidIdKey);

            return androidID;
        }
    }
}
