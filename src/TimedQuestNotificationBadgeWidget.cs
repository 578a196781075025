/*
 * Timed-quest badge. It is hidden for players below level 2, and it also skips refreshes that come
 * before Awake. It shows either the pending count for one TimedQuestCategoryEnum or, when
 * UseTimedQuestCategory is off, a combined state. The combined state uses a green background with
 * a counter for pending quests, and a red background with no number for new quests.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
  public class TimedQuestNotificationBadgeWidget : AbstractNotificationBadgeWidget
  {
    public Image RedBGImage;
    public Image GreenBGImage;
    public bool UseTimedQuestCategory = false;
    public TimedQuestCategoryEnum TimedQuestCategoryEnum;
    private bool isInitialized;

    private TextMeshProUGUI counterText;

    [Inject]
    private PlayerService playerService;

    void Awake()
    {
      gameObject.SetActive(false);
      InGameNotificationType = InGameNotificationType.TIMED_QUESTS_UPDATED;
      counterText = GetComponentInChildren<TextMeshProUGUI>(true);
      isInitialized = true;
    }

    protected override void RefreshBadge()
    {
      if (playerService.IsBelowLevel2())
      {
        gameObject.SetActive(false);
        return;
      }

      // A refresh can arrive before Awake has found counterText; this flag skips it until then.
      if (!isInitialized)
      {
        return;
      }

      if (UseTimedQuestCategory)
      {
        RefreshForCategory();
      }
      else
      {
        RefreshForAll();
      }
    }

    private void RefreshForCategory()
    {
      // The category must have an entry in the dictionary; a count above 0 shows the badge with
      // that number.
      var count = inGameNotificationService.PendingTimedQuestCategories[this.TimedQuestCategoryEnum];
      gameObject.SetActive(count > 0);
      if (count > 0)
      {
        counterText.text = count.ToString();
      }
    }

    private void RefreshForAll()
    {
      var pendingTimedQuestsCount = inGameNotificationService.PendingTimedQuests;
      var showNew = inGameNotificationService.NewTimedQuests;
      // Everything is hidden first, and the branches below switch back on only what applies.
      gameObject.SetActive(false);
      counterText.gameObject.SetActive(false);
      // For example, 0 pending with new quests shows a red badge without a number, 2 pending shows
      // green with "2", and 0 pending with no new quests stays hidden.
      RedBGImage.gameObject.SetActive(pendingTimedQuestsCount == 0);
      GreenBGImage.gameObject.SetActive(pendingTimedQuestsCount > 0);
      if (pendingTimedQuestsCount == 0 && showNew)
      {
        gameObject.SetActive(true);
      }
      else if (pendingTimedQuestsCount > 0)
      {
        gameObject.SetActive(true);
        counterText.gameObject.SetActive(pendingTimedQuestsCount > 0);
        counterText.text = pendingTimedQuestsCount.ToString();
      }
    }
  }
}
