/*
 * Categories of achievement condition, matching the groups in AchievementId.
 */
namespace Briletec
{
	public enum AchievementType
	{
		CATCH_FISH_COUNT,
		CATCH_FISH_DIFFERENT,
		CATCH_BOSSFISH,
		CATCH_FISH_RARITY,
		CATCH_FISH_SIZE,
		GET_SET,
		COMPLETE_COLLECTION,
		PERFECT_RUN
	}
}
