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
            StandInFrame.Later(() =>
            {
                if (showOptions != null && showOptions.resultCallback != null)
                    showOptions.resultCallback(result);
            });
        }
    }
}
