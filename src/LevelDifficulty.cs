/*
 * Difficulty tiers with implicit values, TUTORIAL 0 through NIGHTMARE 4.
 */
namespace Briletec {
	public enum LevelDifficulty {
		TUTORIAL,
		EASY,
		MEDIUM,
		HARD,
		NIGHTMARE,
	}
}
