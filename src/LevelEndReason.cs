/*
 * Why a level ended: no turns left, or no items or tiles remain.
 */
namespace Briletec {
	public enum LevelEndReason {
		OUT_OF_TURNS,
		NO_MORE_ITEMS,
		NO_MORE_TILES
	}
}
