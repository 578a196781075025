using System;
using UnityEngine.Advertisements;

namespace Briletec
{
    /// <summary>
    /// Rewarded videos through the ad network. A video watched to its end reports Success for its
    /// placement; a failed or skipped one reports Failed.
    /// </summary>
    public class AdService : IAdService
    {
        public event Action<AdResult, string> OnAdResult = delegate {};

        public bool IsRewardedVideoAvalible(string placementId)
        {
            return Advertisement.IsReady(placementId);
        }

        public void ShowRewardedVideo(string placementId)
        {
            Advertisement.Show(placementId, new ShowOptions
            {
                resultCallback = result => OnAdResult(result == ShowResult.Finished ? AdResult.Success : AdResult.Failed, placementId)
            });
        }
    }
}
