/*
 * Shows the running timed shop offer with the shortest runtime, with its icon and a countdown, and
 * opens the shop when tapped. On enable it listens for offer updates and starts a once-per-second
 * tick. Updates reselect the offer and toggle the container, and each tick rewrites the timer text
 * and the icon. The container starts hidden in Awake and stays hidden while no offer runs or the
 * player is below level 2.
 */
using System.Linq;
using Zenject;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

namespace Briletec
{
    public class OfferPanelView : PanelView, IPointerClickHandler
    {
        [Inject] private TimedShopOffersUpdatedSignal timedShopOffersUpdatedSignal;
        [Inject] private ShopService shopService;
        [Inject] private TimerService timerService;
        [Inject] private PlayerService playerService;

        public GameObject Container;
        public Image RewardImage;
        public TextMeshProUGUI TimerText;

        /// <summary>
        /// Offer currently shown; null when no offer is running.
        /// </summary>
        private ShopOfferVO shopOfferVO;

        public OfferPanelView()
        {
        }

        private void Awake()
        {
            viewName = PanelNameEnum.OfferPanel.ToString();

            Container.SetActive(false);
        }

        public override void EnableView()
        {
            timedShopOffersUpdatedSignal.Listen(OnTimedShopOffersUpdated);

            StartUpdateEverySecond();

            RefreshView();
        }

        private void OnTimedShopOffersUpdated()
        {
            RefreshView();
        }

        protected override void OnUpdateEverySecond()
        {
            RefeshTimer();
        }

        private void RefeshTimer()
        {
            if (shopOfferVO != null)
            {
                TimerVO timerVO = timerService.GetTimer(shopOfferVO.GetTimerId());
                // A missing timer clears the text rather than throwing.
                TimerText.text = timerVO == null ? null : timerVO.GetTimeLeftStringCompact();

                // The icon is reassigned on every tick, not only when the offer changes.
                RewardImage.sprite = iconFactory.CreateGenericIcon(shopOfferVO.ProductDefinition.MetaData.ProductIcon);
            }
            else
            {
                TimerText.text = null;
            }
        }

        private void RefreshView()
        {
            // Example: offers with runtimes of 3600 and 600 seconds select the 600 one; an empty
            // list yields null, which hides the container.
            shopOfferVO = shopService.RunningShopOffers.OrderBy(o => o.RuntimeInSeconds).ToList().FirstOrDefault();
            // Hides the Container child rather than this panel's own GameObject.
            Container.SetActive(shopOfferVO != null && !playerService.IsBelowLevel2());
            RefeshTimer();
        }

        protected override void DisableView()
        {
            timedShopOffersUpdatedSignal.Unlisten(OnTimedShopOffersUpdated);

            StopUpdateEverySecond();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            soundService.PlaySfx(SoundId.UI_Generic);
            // Opens the shop screen tagged with the offer panel as its source, not with the
            // specific offer.
            openScreenSignal.Fire(new OpenScreenSignal.Parameter(ScreenNameEnum.ShopScreen, new ShopScreenProperties(ShopSource.OFFER_PANEL)));
        }
    }
}
