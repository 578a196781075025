// Stand-in for the Unity Ads rewarded-video network (UnityEngine.Advertisements), written for this project's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    /// <summary>
    /// The network has no video to show unless a test sets StandInVideoAvailable. Show answers on a
    /// later frame: Finished when a video was available (it plays to its end), else Failed.
    /// </summary>
    public static class Advertisement
    {
        /// <summary>Stub-only switch: only a test's own call sets it.</summary>
        public static bool StandInVideoAvailable;

        public static bool IsReady(string placementId)
        {
            return StandInVideoAvailable;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            var result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
            AdsStandInFrame.Later(() =>
            {
                if (showOptions != null && showOptions.resultCallback != null)
                    showOptions.resultCallback(result);
            });
        }
    }

    /// <summary>
    /// Hidden object that delivers show results on a later frame. Made on first use, kept across
    /// scene loads, made anew after an engine reset.
    /// </summary>
    internal class AdsStandInFrame : MonoBehaviour
    {
        static AdsStandInFrame instance;

        readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();

        internal static void Later(Action action)
        {
            if (instance == null)
            {
                var go = new GameObject("AdsStandIn");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<AdsStandInFrame>();
            }
            instance.pending.Add(new KeyValuePair<int, Action>(Time.frameCount, action));
        }

        void Update()
        {
            var due = pending.FindAll(p => p.Key < Time.frameCount);
            pending.RemoveAll(p => p.Key < Time.frameCount);
            foreach (var p in due)
            {
                // A failing callback is logged, as the engine logs it, and the other answers still run.
                try
                {
                    p.Value();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
