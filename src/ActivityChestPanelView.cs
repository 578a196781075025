/*
 * Shows the activity chest's reward icon, progress toward the reward count and a status text, and
 * lets the player collect the reward by tapping the panel. EnableView subscribes to chest-counter
 * and player updates and redraws once. Each update calls RefreshView again, which rebuilds every
 * widget from ActivityChestService and runs the shake tween only while the chest is ready.
 * DisableView unsubscribes and stops the tween.
 */
using Zenject;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace Briletec
{
    public class ActivityChestPanelView : PanelView, IPointerClickHandler
    {
        [Inject] private ActivityChestCounterUpdatedSignal activityChestCounterUpdatedSignal;
        [Inject] private ActivityChestService activityChestService;
        [Inject] private ShowOverlayTextSignal showOverlayTextSignal;
        [Inject] private PlayerService playerService;
        [Inject] private PlayerUpdatedSignal playerUpdatedSignal;

        public GameObject Highlight;
        public Image RewardImage;
        public Slider Progressbar;
        public TextMeshProUGUI ProgressText;
        public TextMeshProUGUI InfoText;

        /// <summary>
        /// Looping shake on the reward image while the chest is collectable; null when no shake is
        /// running.
        /// </summary>
        private Tweener tween;

        public ActivityChestPanelView()
        {
        }

        private void Awake()
        {
            viewName = PanelNameEnum.ActivityChestPanel.ToString();
        }

        public override void EnableView()
        {
            activityChestCounterUpdatedSignal.Listen(OnActivityChestCounterUpdated);
            playerUpdatedSignal.Listen(OnPlayerUpdated);

            RefreshView();
        }

        protected override void DisableView()
        {
            activityChestCounterUpdatedSignal.Unlisten(OnActivityChestCounterUpdated);
            playerUpdatedSignal.Unlisten(OnPlayerUpdated);

            KillTween();
        }

        private void KillTween()
        {
            if (tween != null)
            {
                tween.Kill();
                tween = null;

                // Killing the tween leaves the image at whatever angle it reached mid-shake, so
                // the rotation is reset to upright.
                RewardImage.transform.localRotation = Quaternion.identity;
            }
        }

        private void OnPlayerUpdated()
        {
            RefreshView();
        }

        private void OnActivityChestCounterUpdated()
        {
            RefreshView();
        }

        private void RefreshView()
        {
            // Below level 2 the panel deactivates its own GameObject, but the widgets below are
            // still filled.
            gameObject.SetActive(!playerService.IsBelowLevel2());

            RewardImage.sprite = iconFactory.CreateItemIcon(activityChestService.Reward);
            Progressbar.maxValue = activityChestService.AmountForReward;
            Progressbar.value = activityChestService.ActivityChestCounter;
            // Example: a counter of 3 with 10 needed is passed as 3 and 10 to the
            // "Common_CounterWithMax" text.
            ProgressText.text = L10N.GetTextId("Common_CounterWithMax", activityChestService.ActivityChestCounter, activityChestService.AmountForReward);
            InfoText.text = activityChestService.IsReadyToCollect() ? L10N.GetTextId("ActivityChestPanel_ReadyToCollect") : L10N.GetTextId("ActivityChestPanel_FishToOpen");

            // Any previous shake is killed first, so repeated refreshes do not stack tweens on the
            // image.
            KillTween();

            if (activityChestService.IsReadyToCollect())
                tween = RewardImage.transform.DOShakeRotation(1.0f, Vector3.forward * 30, 10).SetLoops(-1);

            Highlight.SetActive(activityChestService.IsReadyToCollect());
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // When the chest is not ready, the tap plays the locked sound and shows a red "not
            // ready" overlay text instead of collecting.
            if (activityChestService.IsReadyToCollect())
            {
                activityChestService.CollectReward();
            }
            else
            {
                soundService.PlaySfx(SoundId.UI_Locked);
                showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter(L10N.GetTextId("ActivityChestPanel_BoxNotReady"), Color.red));
            }
        }
    }
}
