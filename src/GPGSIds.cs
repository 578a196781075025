/// <summary>
/// Holds string constants for 32 achievement ids and 12 leaderboard ids, one leaderboard for each
/// spot from 100 to 110 plus a global ranking. The constants are not sorted, so look one up by its
/// name. Achievement names follow AchievementId members, except that the boss-fish ones drop the
/// catch prefix (achievement_bossfish_100 against CATCH_BOSSFISH_100), so code that builds a name
/// from an enum member must allow for that. Because they are const, each value is compiled into its
/// callers, so changing one means rebuilding every assembly that uses it.
/// </summary>
public static class GPGSIds
{
	public const string achievement_catch_fish_different_2 = "ACHIEVEMENT_ID_CATCH_FISH_DIFFERENT_2";
	public const string achievement_catch_fish_different_3 = "ACHIEVEMENT_ID_CATCH_FISH_DIFFERENT_3";
	public const string leaderboard_spot_105 = "LEADERBOARD_ID_SPOT_105";
	public const string leaderboard_spot_106 = "LEADERBOARD_ID_SPOT_106";
	public const string leaderboard_spot_107 = "LEADERBOARD_ID_SPOT_107";
	public const string leaderboard_spot_108 = "LEADERBOARD_ID_SPOT_108";
	public const string leaderboard_spot_109 = "LEADERBOARD_ID_SPOT_109";
	public const string achievement_get_set_forest = "ACHIEVEMENT_ID_GET_SET_FOREST";
	public const string achievement_perfect_run_1 = "ACHIEVEMENT_ID_PERFECT_RUN_1";
	public const string achievement_perfect_run_2 = "ACHIEVEMENT_ID_PERFECT_RUN_2";
	public const string achievement_perfect_run_3 = "ACHIEVEMENT_ID_PERFECT_RUN_3";
	public const string achievement_catch_fish_rarity_rare = "ACHIEVEMENT_ID_CATCH_FISH_RARITY_RARE";
	public const string leaderboard_spot_100 = "LEADERBOARD_ID_SPOT_100";
	public const string leaderboard_spot_102 = "LEADERBOARD_ID_SPOT_102";
	public const string leaderboard_spot_103 = "LEADERBOARD_ID_SPOT_103";
	public const string leaderboard_spot_104 = "LEADERBOARD_ID_SPOT_104";
	public const string leaderboard_global_ranking = "LEADERBOARD_ID_GLOBAL_RANKING";
	public const string leaderboard_spot_110 = "LEADERBOARD_ID_SPOT_110";
	public const string achievement_complete_collection_arctic = "ACHIEVEMENT_ID_COMPLETE_COLLECTION_ARCTIC";
	public const string achievement_catch_fish_size_c = "ACHIEVEMENT_ID_CATCH_FISH_SIZE_C";
	public const string achievement_complete_collection_forest = "ACHIEVEMENT_ID_COMPLETE_COLLECTION_FOREST";
	public const string achievement_bossfish_103 = "ACHIEVEMENT_ID_BOSSFISH_103";
	public const string achievement_bossfish_104 = "ACHIEVEMENT_ID_BOSSFISH_104";
	public const string achievement_bossfish_100 = "ACHIEVEMENT_ID_BOSSFISH_100";
	public const string achievement_bossfish_101 = "ACHIEVEMENT_ID_BOSSFISH_101";
	public const string achievement_bossfish_102 = "ACHIEVEMENT_ID_BOSSFISH_102";
	public const string achievement_catch_fish_size_a = "ACHIEVEMENT_ID_CATCH_FISH_SIZE_A";
	public const string achievement_catch_fish_size_b = "ACHIEVEMENT_ID_CATCH_FISH_SIZE_B";
	public const string achievement_bossfish_105 = "ACHIEVEMENT_ID_BOSSFISH_105";
	public const string achievement_bossfish_106 = "ACHIEVEMENT_ID_BOSSFISH_106";
	public const string achievement_bossfish_107 = "ACHIEVEMENT_ID_BOSSFISH_107";
	public const string achievement_bossfish_108 = "ACHIEVEMENT_ID_BOSSFISH_108";
	public const string achievement_bossfish_109 = "ACHIEVEMENT_ID_BOSSFISH_109";
	public const string achievement_catch_fish_rarity_epic = "ACHIEVEMENT_ID_CATCH_FISH_RARITY_EPIC";
	public const string achievement_get_set_arctic = "ACHIEVEMENT_ID_GET_SET_ARCTIC";
	public const string achievement_catch_fish_size_s = "ACHIEVEMENT_ID_CATCH_FISH_SIZE_S";
	public const string achievement_catch_fish_count_1 = "ACHIEVEMENT_ID_CATCH_FISH_COUNT_1";
	public const string achievement_catch_fish_count_2 = "ACHIEVEMENT_ID_CATCH_FISH_COUNT_2";
	public const string achievement_catch_fish_count_3 = "ACHIEVEMENT_ID_CATCH_FISH_COUNT_3";
	public const string achievement_catch_fish_count_4 = "ACHIEVEMENT_ID_CATCH_FISH_COUNT_4";
	public const string achievement_complete_collection_tropical = "ACHIEVEMENT_ID_COMPLETE_COLLECTION_TROPICAL";
	public const string achievement_bossfish_110 = "ACHIEVEMENT_ID_BOSSFISH_110";
	public const string leaderboard_spot_101 = "LEADERBOARD_ID_SPOT_101";
	public const string achievement_catch_fish_different_1 = "ACHIEVEMENT_ID_CATCH_FISH_DIFFERENT_1";
}
