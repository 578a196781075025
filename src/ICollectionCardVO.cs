/*
 * Read-only view of a collection card's progress, level, unlock and upgrade state.
 */
namespace Briletec
{
	public interface ICollectionCardVO
	{
		int CollectedCards { get; }
		int CardCostForNextLevel { get; }
		bool IsUnlocked { get; }
		bool CanBeUpgraded { get; }

		LevelVO Level { get; }
	}
}
