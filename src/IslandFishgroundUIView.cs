/*
 * Island overlay for one fishground. It shows a state text and, depending on the state, either a
 * countdown with a skip button or a collect button. SetProperties looks up the spot and the
 * fishground, subscribes to the fishground's ValuesUpdated event and enables the view. While the
 * view is enabled, a once-per-second update redraws the remaining time and the skip cost. Skip
 * opens the skip popup only in the timed states, and collect fires the collect-ship signal with
 * the fishground.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class IslandFishgroundUIView : UIView
    {
        [Inject] SpotService spotService;
        [Inject] TimerService timerService;
        [Inject] FishgroundCollectShipSignal fishgroundCollectShipSignal;

        public GameObject LayerTimer;
        public GameObject LayerCollect;

        public TextMeshProUGUI StateText;
        public TextMeshProUGUI TimeText;
        public CostLabelButton SkipButton;
        public Button CollectButton;

        SpotVO spotVO;
        FishgroundVO fishgroundVO;

        void Awake()
        {
            SkipButton.onClick.AddListener(OnSkipButton);
            CollectButton.onClick.AddListener(OnCollectButton);
        }

        public void SetProperties(int spotId, int fishgroundId)
        {
            spotVO = spotService.GetSpot(spotId);
            fishgroundVO = spotVO.GetFishground(fishgroundId);
            // Unsubscribed in OnDestroy rather than DisableView, so state changes still refresh
            // the layers while the view is disabled.
            fishgroundVO.ValuesUpdated += OnFishgroundUpdated;

            EnableView();
        }

        void OnDestroy()
        {
            fishgroundVO.ValuesUpdated -= OnFishgroundUpdated;
        }

        void OnEnable()
        {
            // Unity calls OnEnable whenever the object becomes active, so the per-second updates
            // start again after each deactivation.
            EnableView();
        }

        public override void EnableView()
        {
            StartUpdateEverySecond();
            RefreshView();
        }

        protected override void DisableView()
        {
            StopUpdateEverySecond();
        }

        void OnFishgroundUpdated(FishgroundVO fishgroundVO)
        {
            RefreshView();
        }

        protected override void OnUpdateEverySecond()
        {
            UpdateTimeText();
        }

        void RefreshView()
        {
            // Returns early when SetProperties has not yet supplied a fishground.
            if (fishgroundVO == null)
            {
                return;
            }

            // Both layers are hidden first so only the current state's layer ends up visible. The
            // FREE state shows neither layer.
            LayerTimer.SetActive(false);
            LayerCollect.SetActive(false);

            StateText.text = stringFactory.GetFishgrondStateString(fishgroundVO.FishgroundState);

            switch (fishgroundVO.FishgroundState)
            {
                case FishgroundStateEnum.FREE:
                    break;

                case FishgroundStateEnum.FISHING:
                // Both timed states share the countdown layer.
                case FishgroundStateEnum.RECOVERING:
                    LayerTimer.SetActive(true);
                    UpdateTimeText();
                    break;

                case FishgroundStateEnum.COLLECT_REWARD:
                    LayerCollect.SetActive(true);
                    break;
            }
        }

        void UpdateTimeText()
        {
            switch (fishgroundVO.FishgroundState)
            {
                case FishgroundStateEnum.RECOVERING:
                case FishgroundStateEnum.FISHING:
                    // If the timer is missing, the previous text and cost are left untouched.
                    TimerVO timerVO = timerService.GetTimer(fishgroundVO.TimerId);
                    if (timerVO != null)
                    {
                        TimeText.text = timerVO.GetTimeLeftStringFull();
                        // The cost uses the remaining time in fractional minutes; for example, 90
                        // seconds left passes 1.5 to GetSkipHcCostFishground.
                        SkipButton.SetCost(spotService.GetSkipHcCostFishground((float)timerVO.GetTimeLeft().TotalMinutes), CurrencyType.HC, L10N.GetTextId("Common_Skip"));
                    }
                        
                    break;
            }
        }

        void OnSkipButton()
        {
            // A skip press in any other state is ignored.
            switch (fishgroundVO.FishgroundState)
            {
                case FishgroundStateEnum.FISHING:
                case FishgroundStateEnum.RECOVERING:
                    openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.SkipFishgroundPopup, new SkipFishgroundPopupProperties(fishgroundVO)));
                    break;
            }
        }

        void OnCollectButton()
        {
            fishgroundCollectShipSignal.Fire(fishgroundVO);
        }
    }
}
