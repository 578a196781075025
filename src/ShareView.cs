using System;
using UnityEngine;
using Zenject;

namespace Briletec
{
    /// <summary>
    /// Shares a caught fish: its name and size with the app's store link. The polaroid shown in
    /// the catch popup is not rendered into the share, as nothing here draws images.
    /// </summary>
    public class ShareView : MonoBehaviour
    {
        [Inject]
        private SocialService socialService;
        [Inject]
        private StringFactory stringFactory;
        [Inject]
        private TrackingService trackingService;

        /// <summary>
        /// The callback, when given, runs once the share was handed on.
        /// </summary>
        public void ShareFish(FishLevelItem fishLevelItem, Action callback = null)
        {
            var fishId = fishLevelItem.FishVO.Definition.Id;
            socialService.Share(stringFactory.GetFishName(fishId, true) + " (" + stringFactory.GetFishSizeString(fishLevelItem.Size) + ")\n" + SocialService.StorePageUrl);
            trackingService.TrackShareFish(fishId);

            if (callback != null)
            {
                callback();
            }
        }
    }
}
