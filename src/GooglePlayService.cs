using System;
using GooglePlayGames;
using UnityEngine;

namespace Briletec
{
    /// <summary>
    /// Google Play Games sign-in: connects and disconnects the player, keeps the server auth code
    /// PlayFab logs in with, and stores whether to connect automatically on start.
    /// </summary>
    public class GooglePlayService
    {
        private const string PP_AUTO_CONNECT = "PP_GooglePlayAutoConnect";

        /// <summary>
        /// Raised once per Connect with the sign-in outcome.
        /// </summary>
        public event Action<bool> ConnectionStateChanged = delegate {};

        public string ServerAuthCode { get; private set; }

        /// <summary>
        /// On until a failed connection turns it off.
        /// </summary>
        public bool AutoConnectOnStartup
        {
            get { return PlayerPrefs.GetInt(PP_AUTO_CONNECT, 1) == 1; }
        }

        /// <summary>
        /// Play Games ships with the Play services of Android devices.
        /// </summary>
        public bool IsGooglePlayGamesAppInstalled()
        {
            return Application.platform == RuntimePlatform.Android;
        }

        public void SetAutoConnect(bool autoConnect)
        {
            PlayerPrefs.SetInt(PP_AUTO_CONNECT, autoConnect ? 1 : 0);
            PlayerPrefs.Save();
        }

        public void Connect()
        {
            PlayGamesPlatform.Instance.Authenticate(OnAuthenticated);
        }

        private void OnAuthenticated(bool success)
        {
            Debug.Log("AuthLog: Google Play authenticated: " + success);
            ServerAuthCode = success ? PlayGamesPlatform.Instance.GetServerAuthCode() : null;
            ConnectionStateChanged(success);
        }

        public void Disconnect()
        {
            PlayGamesPlatform.Instance.SignOut();
            ServerAuthCode = null;
        }

        public bool HasServerAuthCode()
        {
            return !string.IsNullOrEmpty(ServerAuthCode);
        }

        /// <summary>
        /// Null while nobody is signed in.
        /// </summary>
        public PlayGamesLocalUser GetPlayGamesLocalUser()
        {
            return PlayGamesPlatform.Instance.IsAuthenticated() ? PlayGamesPlatform.Instance.localUser : null;
        }
    }
}
