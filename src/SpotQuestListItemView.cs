/*
 * One quest row with an icon, description, progress bar, counter and reward button. SetProperties
 * stores the quest, sets the reward icon once and calls RefreshView, which maps the quest status
 * to a counter value and a button state. Pressing the reward button fires the claim signal and
 * then refreshes from the same quest object.
 */
using System;
using Briletec;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Zenject;
using TMPro;

namespace Briletec
{

	public class SpotQuestListItemView : UIView
	{
		public Image QuestIcon;
		public Image QuestIconBadge;
		public RewardButton RewardButton;
		public TextMeshProUGUI QuestDescription;
		public TextMeshProUGUI QuestCounter;
		public Slider QuestProgressBar;
		
		[Inject]
		private ClaimQuestRewardSignal claimQuestRewardSignal;

		private QuestVO questVO;
		
		void Awake ()
		{
			RewardButton.onClick.AddListener (OnCollectReward);
		}

		public void SetProperties (QuestVO questVO)
		{
			this.questVO = questVO;
			RewardButton.SetReward (GetQuestRewardIcon(), 0);
			RefreshView ();
		}

		private void RefreshView ()
		{
            switch (questVO.QuestStatus)
            {
                // Open quests show live progress; pending and completed ones show the full target,
                // so their bar is full.
                case QuestStatusEnum.OPEN:
                    SetCount(questVO.Count);
                    RewardButton.SetStatus(RewardButton.Status.Open);
                    break;

                case QuestStatusEnum.REWARD_PENDING:
                    SetCount(questVO.Definiton.Counter);
                    RewardButton.SetStatus(RewardButton.Status.RewardPending);
                    break;

                case QuestStatusEnum.COMPLETE:
                    SetCount(questVO.Definiton.Counter);
                    RewardButton.SetStatus(RewardButton.Status.Complete);
                    break;
            }

            QuestDescription.text = stringFactory.GetSpotQuestDescription (questVO);
            iconFactory.SetSpotQuestIcon (questVO, QuestIcon, QuestIconBadge);
            // FISH_COUNT_ID quests get an x scale of -1, which mirrors the icon horizontally.
            QuestIcon.transform.localScale = questVO.Definiton.QuestType == QuestTypeEnum.FISH_COUNT_ID ? new Vector3 (-1, 1, 0) : Vector3.one;
		}

		/// <summary>
		/// A gacha box reward wins over a fishground unlock. For example, RewardGachaBox 0 with
		/// RewardUnlockFishGround 0 gives the fishground icon, and if neither applies the result is
		/// null.
		/// </summary>
		private Sprite GetQuestRewardIcon ()
		{
			Sprite icon = null;
			if (questVO.Definiton.RewardGachaBox > 0) {
				icon = iconFactory.CreateGachaBoxIcon (questVO.Definiton.RewardGachaBox);
			}
			else if (questVO.Definiton.RewardUnlockFishGround >= 0) {
				icon = iconFactory.CreateGenericIcon ("Icon_Fishground");
			}
			return icon;
		}

		private void SetCount (int count)
		{
			// The bar's maximum is the quest target, so Count 3 with Counter 10 fills it to 3 of
			// 10.
			QuestCounter.text = L10N.GetTextId ("Common_CounterWithMax", count, questVO.Definiton.Counter);
			QuestProgressBar.maxValue = questVO.Definiton.Counter;
			QuestProgressBar.value = count;
		}
		
		private void OnCollectReward ()
		{
			claimQuestRewardSignal.Fire (questVO);
			RefreshView ();
		}
	}
}
