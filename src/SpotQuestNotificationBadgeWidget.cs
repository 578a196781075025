/*
 * Quest badge for one spot that shows the number of pending quest rewards and hides itself when
 * there are none. Assigning SpotId and every notification refresh both recount from the
 * notification service's list of spots with open quests.
 */
using TMPro;
using UnityEngine;

namespace Briletec
{
  public class SpotQuestNotificationBadgeWidget : AbstractNotificationBadgeWidget
  {
    private int spotId;

    private TextMeshProUGUI counterText;

    public int SpotId
    {
      get { return spotId; }
      set
      {
        spotId = value;
        // The recount happens on every assignment, so the badge follows the spot it is bound to
        // right away.
        RefreshQuestCount();
      }
    }

    void Awake()
    {
      gameObject.SetActive(false);
      InGameNotificationType = InGameNotificationType.QUEST_UPDATED;
      counterText = GetComponentInChildren<TextMeshProUGUI>(true);
    }

    protected override void RefreshBadge()
    {
      RefreshQuestCount();
    }

    private void RefreshQuestCount()
    {
      var questCount = 0;
      // A spot with no entry in the list counts as 0 pending rewards, so the badge is hidden.
      var questlistVO = inGameNotificationService.SportsWithOpenQuests.Find(q => q.SpotId == SpotId);
      if (questlistVO != null)
      {
        questCount = questlistVO.GetPendingQuestRewardCount();
      }

      // Checks that counterText is set, since SpotId may be assigned before Awake has looked up
      // the text.
      if (counterText)
      {
        counterText.text = questCount.ToString();
      }

      gameObject.SetActive(questCount > 0);
    }
  }
}
