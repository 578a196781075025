/*
 * Rebuilds a spot's quest list from pooled rows and names each row after its quest id.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletec
{
	public class SpotQuestListView : UIView
	{
		public GameObject QuestList;
		
		public void SetProperties(QuestListVO questListVO)
		{
			objectPool.ReturnAllPooledClildren(QuestList);
			QuestList.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

			// Sorting by a boolean descending puts true first, so rows go REWARD_PENDING, then
			// OPEN, then the rest. LINQ ordering is stable, so each group keeps the quest list's
			// order.
			var openFirst = questListVO.QuestList.OrderByDescending(q => q.QuestStatus == QuestStatusEnum.REWARD_PENDING).ThenByDescending(q => q.QuestStatus == QuestStatusEnum.OPEN);
			var sortedList = openFirst.ToList();

			foreach (QuestVO questVO in sortedList)
			{
				GameObject go = objectPool.GetPooledObject("ui", "SpotQuestListItem");
				go.transform.SetParent (QuestList.transform, false);
				go.name = "SpotQuestListItem_" + questVO.Definiton.QuestId;
				SpotQuestListItemView itemView = go.GetComponent<SpotQuestListItemView>();
				itemView.SetProperties(questVO);
			}	
		}
	}
}
