/*
 * Timed quest categories: daily challenge, daily, weekly and monthly quests.
 */
namespace Briletec {
	public enum TimedQuestCategoryEnum {
		DAILY_CHALLENGE,
		DAILY_QUEST,
		WEEKLY_QUEST,
		MONTHLY_QUEST
	}
}
