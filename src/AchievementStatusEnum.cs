/*
 * Lifecycle of an achievement: open, reward waiting to be claimed, complete.
 */
namespace Briletec
{
	public enum AchievementStatusEnum
	{
		OPEN,
		REWARD_PENDING,
		COMPLETE
	}
}
