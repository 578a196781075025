/*
 * Shows a popup offering to skip a fishground's fishing or recovery wait. SetProperties stores the
 * fishground and subscribes to fishground updates. It then picks the text, icon, button label and
 * the bar's maximum from the state. Last, it starts a once-per-second tick that recomputes the
 * skip cost, remaining time and bar from the fishground's timer. Pressing skip fires the state's
 * signal but does not close the popup. It closes through its close button or when an update for
 * the same fishground arrives. DisableView stops the tick and unsubscribes.
 */
using Briletec;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class SkipFishgroundPopupView : PopupView
    {
        public Button CloseButton;
        public CostLabelButton SkipCostLabelButton;
        public TextMeshProUGUI CopyText;
        public Image FlavorIcon;
        public Slider ProgressBar;
        public TextMeshProUGUI ProgressBarText;

        [Inject] FishgroundUpdatedSignal fishgroundUpdatedSignal;
        [Inject] TimerService timerService;
        [Inject] SpotService spotService;
        [Inject] FishgroundSkipFishingSignal fishgroundSkipFishingSignal;
        [Inject] FishgroundSkipRecoverySignal fishgroundSkipRecoverySignal;

        SkipFishgroundPopupProperties popupProperties;

        public SkipFishgroundPopupView()
        {
            viewName = PopupNameEnum.SkipFishgroundPopup.ToString();
        }

        private void Awake()
        {
            CloseButton.onClick.AddListener(OnCloseButton);
            SkipCostLabelButton.onClick.AddListener(OnSkip);
        }

        protected override void DisableView()
        {
            StopUpdateEverySecond();
            fishgroundUpdatedSignal.Unlisten(OnFishgroundUpdated);
        }

        void OnFishgroundUpdated(FishgroundVO fishgroundVO)
        {
            // Matched on both ParentSpotId and Id; an update for a fishground with the same Id
            // under another spot leaves the popup open.
            if (fishgroundVO.ParentSpotId == popupProperties.FishgroundVO.ParentSpotId && fishgroundVO.Id == popupProperties.FishgroundVO.Id)
            {
                Close();
            }
        }

        public override void SetProperties(IPopupProperties properties)
        {
            // A properties object of another type makes this cast throw; null passes the cast and
            // then fails at the switch.
            popupProperties = (SkipFishgroundPopupProperties)properties;
            fishgroundUpdatedSignal.Listen(OnFishgroundUpdated);

            // States other than FISHING and RECOVERING leave the text, icon, label and maxValue as
            // they were.
            switch (popupProperties.FishgroundVO.FishgroundState)
            {
                case FishgroundStateEnum.FISHING:
                    CopyText.text = L10N.GetTextId("SkipFishgroundPopup_SkipFishingCopy");
                    FlavorIcon.sprite = iconFactory.CreateShipIcon(popupProperties.FishgroundVO.ShipId);
                    SkipCostLabelButton.SetLabel(L10N.GetTextId("Common_SkipFishgroundFishing"));
                    // The bar's maximum is the phase's full duration, so its value counts elapsed
                    // seconds.
                    ProgressBar.maxValue = popupProperties.FishgroundVO.CollectTimeInSeconds;
                    break;
                case FishgroundStateEnum.RECOVERING:
                    CopyText.text = L10N.GetTextId("SkipFishgroundPopup_SkipRecoverCopy");
                    FlavorIcon.sprite = iconFactory.CreateGenericIcon("Icon_Fishground");
                    SkipCostLabelButton.SetLabel(L10N.GetTextId("Common_SkipFishgroundRecover"));
                    ProgressBar.maxValue = BalancingValues.FISHGROUND_RECOVERING_TIME_IN_SECONDS;
                    break;
                default:
                    break;
            }

            StartUpdateEverySecond();
            // Updating once right away fills the popup before the first tick.
            UpdateProgress();
        }

        void UpdateProgress()
        {
            TimerVO timer = timerService.GetTimer(popupProperties.FishgroundVO.TimerId);

            // With no timer nothing is written, so cost, text and bar keep their last values.
            if (timer != null)
            {
                TimeSpan timeLeft = timer.GetTimeLeft();
                SkipCostLabelButton.SetCost(spotService.GetSkipHcCostFishground((float)timeLeft.TotalMinutes), CurrencyType.HC, null, null);
                ProgressBarText.text = timer.GetTimeLeftStringFull();


                switch (popupProperties.FishgroundVO.FishgroundState)
                {
                    case FishgroundStateEnum.FISHING:
                        // Elapsed equals total minus left: with CollectTimeInSeconds 600 and 150
                        // seconds left the value is 450, three quarters full. Slider clamps values
                        // outside its range.
                        ProgressBar.value = popupProperties.FishgroundVO.CollectTimeInSeconds - (float)timeLeft.TotalSeconds;
                        break;
                    case FishgroundStateEnum.RECOVERING:
                        ProgressBar.value = BalancingValues.FISHGROUND_RECOVERING_TIME_IN_SECONDS - (float)timeLeft.TotalSeconds;
                        break;
                    default:
                        break;
                }

            }
        }

        protected override void OnUpdateEverySecond()
        {
            UpdateProgress();
        }

        void OnCloseButton()
        {
            Close();
        }

        void OnSkip()
        {
            switch (popupProperties.FishgroundVO.FishgroundState)
            {
                case FishgroundStateEnum.FISHING:
                    fishgroundSkipFishingSignal.Fire(popupProperties.FishgroundVO);
                    break;
                case FishgroundStateEnum.RECOVERING:
                    fishgroundSkipRecoverySignal.Fire(popupProperties.FishgroundVO);
                    break;
                default:
                    break;
            }
        }
    }
}
