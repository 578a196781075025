/*
 * Draws one daily-challenge row for a fish quest item and keeps it current. SetProperties stores
 * the item, sets the reward, draws once and subscribes to item updates; DisableView unsubscribes.
 * RefreshView derives the row from the item's fish and its quest status. The find-more button
 * sends the player to the map at the last unlocked spot for that fish.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
	public class DailyChallengeListItemView : UIView
	{
		public TextMeshProUGUI NameText;
		public TextMeshProUGUI CounterText;
		public Image FishImage;
		public Button FindMoreButton;
		public RewardButton RewardButton;

		[Inject] TimedQuestItemUpdatedSignal timedQuestItemUpdatedSignal;
		[Inject] SpotService spotService;
		[Inject] FishService fishService;
		[Inject] TimedQuestService timedQuestService;
		[Inject] CenterSpotSignal centerSpotSignal;
		[Inject] OpenSpotDetailPopupSignal openSpotDetailPopupSignal;

		TimedQuestItemVO timedQuestItemVO;

		void Awake()
		{
			RewardButton.onClick.AddListener(OnRewardButton);
			FindMoreButton.onClick.AddListener(OnFindMoreButton);
		}

		public void SetProperties(TimedQuestItemVO timedQuestItemVO)
		{
			this.timedQuestItemVO = timedQuestItemVO;
			RewardButton.SetReward(timedQuestItemVO.Reward);
            
			RefreshView();
			timedQuestItemUpdatedSignal.Listen(OnTimedQuestItemUpdated);
		}

		protected override void DisableView()
		{
			timedQuestItemUpdatedSignal.Unlisten(OnTimedQuestItemUpdated);
		}
        
		void RefreshView()
		{
			FishVO fishVO = fishService.GetFish(timedQuestItemVO.CounterSpecificId);
            FishImage.sprite = iconFactory.CreateItemIcon(fishVO);
            // Tints the icon black until the fish's catch counter is above zero, so an uncaught
            // fish appears as a dark silhouette; any catch shows its own colours.
            FishImage.color = fishVO.CatchCounter > 0 ? Color.white : Color.black;
			NameText.text = stringFactory.GetItemName(fishVO, false);
			CounterText.text = timedQuestItemVO.GetCounterTextString();
				
			// OPEN shows the counter and the find-more button. REWARD_PENDING and COMPLETE hide
			// both and show the reward button in the matching state. A status outside these three
			// leaves the previous visibility as it was.
			switch (timedQuestItemVO.QuestStatus)
			{
				case QuestStatusEnum.OPEN:
					FindMoreButton.gameObject.SetActive(true);
					RewardButton.gameObject.SetActive(false);
                    CounterText.gameObject.SetActive(true);
					break;
				case QuestStatusEnum.REWARD_PENDING:
					FindMoreButton.gameObject.SetActive(false);
					RewardButton.gameObject.SetActive(true);
                    CounterText.gameObject.SetActive(false);
					RewardButton.SetStatus(RewardButton.Status.RewardPending);
					break;
				case QuestStatusEnum.COMPLETE:
					FindMoreButton.gameObject.SetActive(false);
					RewardButton.gameObject.SetActive(true);
                    CounterText.gameObject.SetActive(false);
					RewardButton.SetStatus(RewardButton.Status.Complete);
					break;
            }
		}

		void OnTimedQuestItemUpdated(TimedQuestItemVO timedQuestItemVO)
		{
			// The signal fires for any item, so only an update for the item this row shows redraws
			// it.
			if (this.timedQuestItemVO == timedQuestItemVO)
			{
				RefreshView();
			}
		}

		/// <summary>
		/// Does not redraw here; the row changes only when OnTimedQuestItemUpdated receives this
		/// row's item.
		/// </summary>
		void OnRewardButton()
		{
			timedQuestService.CollectReward(timedQuestItemVO);
		}

		void OnFindMoreButton()
		{
            openScreenSignal.Fire(new OpenScreenSignal.Parameter(ScreenNameEnum.MapScreen, null));
			centerSpotSignal.Fire(new CenterSpotSignal.Parameter(spotService.GetLastUnlockedSpotForFishId(timedQuestItemVO.CounterSpecificId).Definition.Id));
			openSpotDetailPopupSignal.Fire(spotService.GetLastUnlockedSpotForFishId(timedQuestItemVO.CounterSpecificId));
        }
	}
}
