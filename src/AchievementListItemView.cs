/*
 * Renders one achievement row. SetProperties stores the achievement and its reward, and
 * RefreshView maps its status to counter text, progress bar and reward-button state. The reward
 * button asks the achievement service to collect, then redraws the row from the same object.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec {
	public class AchievementListItemView : UIView {

		public RewardButton RewardButton;
		public TextMeshProUGUI TitleText;
		public TextMeshProUGUI DescriptionText;
		public TextMeshProUGUI CounterText;
		public Slider ProgressBar;

		[Inject]
		AchievementService achievementService;

		/// <summary>
		/// Set by SetProperties, which must run before the reward button is pressed, because every
		/// other method reads it.
		/// </summary>
		private AchievementVO achievementVO;

		private void Awake() {
			RewardButton.onClick.AddListener(OnCollectReward);
		}

        public void SetProperties(AchievementVO achievementVO) {
			this.achievementVO = achievementVO;
			RewardButton.SetReward(achievementVO.Reward);
			RefreshView();
        }

		private void RefreshView() {
			switch (achievementVO.Status) {
				case AchievementStatusEnum.OPEN:
					// Open shows live progress, while both finished states show the target so the
					// bar reads full, e.g. 10/10.
					SetCount(achievementVO.Counter);
					RewardButton.SetStatus(RewardButton.Status.Open);
					break;
				case AchievementStatusEnum.REWARD_PENDING:
					SetCount(achievementVO.CounterTarget);
					RewardButton.SetStatus(RewardButton.Status.RewardPending);
					break;
				case AchievementStatusEnum.COMPLETE:
					SetCount(achievementVO.CounterTarget);
					RewardButton.SetStatus(RewardButton.Status.Complete);
					break;
			}

			TitleText.text = stringFactory.GetAchievementTitle(achievementVO);
			DescriptionText.text = stringFactory.GetAchievementDescription(achievementVO);
		}

		private void SetCount(int count) {
			CounterText.text = L10N.GetTextId("Common_CounterWithMax", count, achievementVO.CounterTarget);
			// Max is set before value so the slider measures the count against the target, e.g. 4
			// of 10 fills 40%.
			ProgressBar.maxValue = achievementVO.CounterTarget;
			ProgressBar.value = count;
		}

		private void OnCollectReward() {
			achievementService.CollectReward(achievementVO);
			// Redraws from the same object, so a status change the service makes to it shows at
			// once.
			RefreshView();
		}
	}
}
