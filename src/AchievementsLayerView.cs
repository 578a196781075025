/*
 * Rebuilds the achievements list from pooled row objects each time SetProperties runs, then writes
 * the completed/total progress line. Rows are ordered pending rewards first, then open, then the
 * rest, and the service decides which rows appear.
 */
using System.Linq;
using UnityEngine;
using Zenject;

namespace Briletec {
	public class AchievementsLayerView : UIView {
		public GameObject AchievementList;
		public TMPro.TextMeshProUGUI AchiementProgressText;

		[Inject]
		AchievementService achievementService;

		public void SetProperties() {

			// Returns the old rows and moves the list back to its origin, so repeated calls don't
			// stack rows.
			objectPool.ReturnAllPooledClildren(AchievementList);
			AchievementList.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;

			// Under descending order a true key sorts before false, so [COMPLETE, OPEN,
			// REWARD_PENDING] comes out as [REWARD_PENDING, OPEN, COMPLETE]; ties keep the
			// service's order.
			var achievementVOs = achievementService.AchievementList.Values.OrderByDescending(a => a.Status == AchievementStatusEnum.REWARD_PENDING)
				.ThenByDescending(a => a.Status == AchievementStatusEnum.OPEN).ToList();

			foreach (var achievementVO in achievementVOs) {

				if (achievementService.IsVisible(achievementVO)) {
					GameObject listItem = objectPool.GetPooledObject("ui", "AchievementListItem");
					listItem.transform.SetParent(AchievementList.transform, false);

					AchievementListItemView listItemView = listItem.GetComponent<AchievementListItemView>();
					listItemView.SetProperties(achievementVO);
				}
			}

			AchiementProgressText.text = L10N.GetTextId("PlayerProfilePopup_AchievementProgress",
				achievementService.CompletedAchievementCount, achievementService.TotalAchievementCount);
		}
	}
}
