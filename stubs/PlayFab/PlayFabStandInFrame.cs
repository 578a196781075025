// Stand-in for the PlayFab SDK's hidden request-pump object (PlayFab), written for this project's callers.
using System;
using UnityEngine;

namespace PlayFab
{
    /// <summary>
    /// Hidden object that carries the client's session; each request is answered on a later
    /// frame (StandInFrame), as the SDK's web requests are. It is made on first use and kept
    /// across scene loads; an engine reset destroys it, which ends the session like an app
    /// restart.
    /// </summary>
    internal class PlayFabStandInFrame : MonoBehaviour
    {
        static PlayFabStandInFrame instance;

        /// <summary>The logged-in player, null before a login has been answered.</summary>
        internal string SessionPlayFabId;

        internal static bool HasSession()
        {
            return instance != null && instance.SessionPlayFabId != null;
        }

        internal static string SessionId()
        {
            return instance != null ? instance.SessionPlayFabId : null;
        }

        internal static PlayFabStandInFrame Get()
        {
            if (instance == null)
            {
                var go = new GameObject("PlayFabStandIn");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<PlayFabStandInFrame>();
            }
            return instance;
        }

        /// <summary>
        /// Queues a request: the server part runs on a later frame, then the callback that fits
        /// its outcome.
        /// </summary>
        internal static void Send<T>(Func<T> serverCall, Action<T> resultCallback, Action<PlayFabError> errorCallback)
        {
            StandInFrame.Later(() =>
            {
                T result;
                try
                {
                    result = serverCall();
                }
                catch (PlayFabStandInServer.ServerError e)
                {
                    if (errorCallback != null)
                        errorCallback(e.Error);
                    else
                        Debug.LogWarning("PlayFab: " + e.Error);
                    return;
                }
                if (resultCallback != null)
                    resultCallback(result);
            });
        }
    }
}
