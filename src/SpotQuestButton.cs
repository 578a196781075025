/*
 * Button for one spot. A click closes all popups, then opens the spot details popup for SpotId.
 * Setting SpotId also forwards it to a child notification badge, which Awake finds even when it is
 * inactive.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class SpotQuestButton : DefaultButton
    {
        [Inject]
        private OpenPopupSignal openPopupSignal;

        [Inject]
        private CloseAllPopupsSignal closeAllPopupsSignal;

        [Inject]
        private SpotService spotService;

        private SpotQuestNotificationBadgeWidget spotQuestNotificationBadgeWidget;

        private int spotId;
        public int SpotId
        {
            get
            {
                return spotId;
            }
            set
            {
                spotId = value;

                // The badge is optional. A SpotId set before Awake isn't forwarded, because the
                // badge hasn't been found yet.
                if (spotQuestNotificationBadgeWidget != null)
                {
                    spotQuestNotificationBadgeWidget.SpotId = value;
                }
            }
        }

        protected override void Awake()
        {
            base.Awake();
            spotQuestNotificationBadgeWidget = this.GetComponentInChildren<SpotQuestNotificationBadgeWidget>(true);
            onClick.AddListener(OnClick);
        }

        private void OnClick()
        {
            // All other popups are told to close before the details popup opens.
            closeAllPopupsSignal.Fire();
            openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.SpotDetailsPopup, new SpotDetailsPopupProperties(spotService.GetSpot(spotId), true)));
        }
    }
}
