/*
 * Gives every achievement a fixed integer, grouped the same way as AchievementType: boss fish,
 * catch counts, distinct species, rarity, size grade, equipment sets, collections and perfect
 * runs.
 */
namespace Briletec
{
	public enum AchievementId
	{
		/// <summary>
		/// NONE is 0, the default for an unset field, while the real achievements use 1 to 32 with
		/// no gaps.
		/// </summary>
		NONE = 0,

		CATCH_BOSSFISH_100 = 1,
		CATCH_BOSSFISH_101 = 2,
		CATCH_BOSSFISH_102 = 3,
		CATCH_BOSSFISH_103 = 4,
		CATCH_BOSSFISH_104 = 5,
		CATCH_BOSSFISH_105 = 6,
		CATCH_BOSSFISH_106 = 7,
		CATCH_BOSSFISH_107 = 8,
		CATCH_BOSSFISH_108 = 9,
		CATCH_BOSSFISH_109 = 10,
		CATCH_BOSSFISH_110 = 11,

		CATCH_FISH_COUNT_1 = 12,
		CATCH_FISH_COUNT_2 = 13,
		CATCH_FISH_COUNT_3 = 14,
		CATCH_FISH_COUNT_4 = 15,

		CATCH_FISH_DIFFERENT_1 = 16,
		CATCH_FISH_DIFFERENT_2 = 17,
		CATCH_FISH_DIFFERENT_3 = 18,

		CATCH_FISH_RARITY_RARE = 19,
		CATCH_FISH_RARITY_EPIC = 20,

		CATCH_FISH_SIZE_C = 21,
		CATCH_FISH_SIZE_B = 22,
		CATCH_FISH_SIZE_A = 23,
		CATCH_FISH_SIZE_S = 24,

		GET_SET_FOREST = 25,
		GET_SET_ARCTIC = 26,

		COMPLETE_COLLECTION_TROPICAL = 27,
		COMPLETE_COLLECTION_FOREST = 28,
		COMPLETE_COLLECTION_ARCTIC = 29,

		PERFECT_RUN_1 = 30,
		PERFECT_RUN_2 = 31,
		PERFECT_RUN_3 = 32
	}
}
