/*
 * Quest lifecycle: open, reward waiting to be collected, complete.
 */
namespace Briletec {
	public enum QuestStatusEnum {
		OPEN,
		REWARD_PENDING,
		COMPLETE
	}
}
