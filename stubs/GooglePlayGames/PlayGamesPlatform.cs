// Stand-in for the Google Play Games plugin's PlayGamesPlatform (GooglePlayGames), written for this project's callers.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames
{
    /// <summary>
    /// Play Games sign-in on this device, where nobody is signed in to Google Play Games: every
    /// authentication answers false on a later frame, no server auth code is issued, and the local
    /// user stays anonymous.
    /// </summary>
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        string serverAuthCode;

        public PlayGamesLocalUser localUser
        {
            get { return user; }
        }

        public bool IsAuthenticated()
        {
            return user.authenticated;
        }

        /// <summary>
        /// Signs in the account the device is signed in with; there is none, so the answer is
        /// false.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            StandInFrame.Later(() =>
            {
                user.authenticated = false;
                serverAuthCode = null;
                callback(false);
            });
        }

        /// <summary>Null unless signed in.</summary>
        public string GetServerAuthCode()
        {
            return user.authenticated ? serverAuthCode : null;
        }

        public void SignOut()
        {
            user.authenticated = false;
            serverAuthCode = null;
        }

        /// <summary>The signed-in player's achievements; none without a player.</summary>
        public void LoadAchievements(Action<Achievement[]> callback)
        {
            StandInFrame.Later(() => callback(new Achievement[0]));
        }
    }

    /// <summary>
    /// The local player. Name and avatar are empty while nobody is signed in.
    /// </summary>
    public class PlayGamesLocalUser
    {
        internal bool authenticated;

        public string userName
        {
            get { return string.Empty; }
        }

        public string AvatarURL
        {
            get { return string.Empty; }
        }
    }
}
