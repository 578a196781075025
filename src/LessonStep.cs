/*
 * Tutorial steps listed lesson by lesson in the sequence a player meets them; each block's prefix
 * matches a LessonType member, with the booster lessons dropping the BOOSTER_ prefix. No member
 * has an explicit value, so each one's integer is its position in the list.
 */
namespace Briletec {
    /**
     * steps need to be in they're proper order
     */
    public enum LessonStep {
        /// <summary>
        /// NONE takes 0, so it is also the value of any LessonStep field that was never assigned.
        /// </summary>
        NONE,

        /// <summary>
        /// The first block runs from 1 to 16 (FIRST_SPOT_DONE); inserting a step here would raise
        /// every later value by one, e.g. UPGRADE_FISH_OPEN_AQUARIUM from 17 to 18.
        /// </summary>
        FIRST_SPOT_INTRODUCTION,
        FIRST_SPOT_OPEN,
        FIRST_SPOT_START,
        FIRST_SPOT_CAST,
        FIRST_SPOT_CAST_DONE,
        FIRST_SPOT_TAP,
        FIRST_SPOT_FREE_PLAY_1,
        FIRST_SPOT_FISH_1_SELECT,
        FIRST_SPOT_FISH_1_CATCH,
        FIRST_SPOT_FISH_1_RESULT,
        FIRST_SPOT_FREE_PLAY_2,
        FIRST_SPOT_FISH_2_SELECT,
        FIRST_SPOT_FISH_2_CATCH,
        FIRST_SPOT_FISH_2_RESULT,
        FIRST_SPOT_FREE_PLAY_3,
        FIRST_SPOT_DONE,

        UPGRADE_FISH_OPEN_AQUARIUM,
        UPGRADE_FISH_OPEN_FISH_DETAILS,
        UPGRADE_FISH_UPGRADE,
        UPGRADE_FISH_COMPLETE,

        /// <summary>
        /// Second spot steps occupy 21 to 35.
        /// </summary>
        SECOND_SPOT_OPEN,
        SECOND_SPOT_START,
        SECOND_SPOT_CAST,
        SECOND_SPOT_FREE_PLAY_1,
        SECOND_SPOT_FISH_1_SELECT,
        SECOND_SPOT_FISH_1_CATCH,
        SECOND_SPOT_FREE_PLAY_2,
        SECOND_SPOT_BOSSFISH_SELECT,
        SECOND_SPOT_BOSSFISH_CATCH,
        SECOND_SPOT_BOSSFISH_LOST,
        SECOND_SPOT_OPEN_QUEST_LIST,
        SECOND_SPOT_COLLECT_QUEST_REWARD,
        SECOND_SPOT_OPEN_REWARD_BOX,
        SECOND_SPOT_OPEN_REWARD_BOX_OPEND,
        SECOND_SPOT_DONE,

        TACKLE_BOX_OPEN,
        TACKLE_BOX_OPEN_ROD_DETAILS,
        TACKLE_BOX_OPEN_RING_DETAILS,
        TACKLE_BOX_UPGRADE_RINGS,
        TACKLE_BOX_UPGRADE_RINGS_COMPLETE,

        /// <summary>
        /// Third spot starts at 41, after the five tackle box steps at 36 to 40.
        /// </summary>
        THIRD_SPOT_OPEN,
        THIRD_SPOT_START,
        THIRD_SPOT_CAST,
        THIRD_SPOT_FREE_PLAY_1,
        THIRD_SPOT_BOSSFISH_SELECT,
        THIRD_SPOT_BOSSFISH_CATCH,
        THIRD_SPOT_BOSSFISH_WON,
        THIRD_SPOT_DONE,

        /// <summary>
        /// Ship steps run from 49 to 58; the four booster lessons follow, ending with SLOWMO_DONE
        /// at 76.
        /// </summary>
        SHIP_INTRODUCTION,
        SHIP_OPEN_SEND_POPUP,
        SHIP_SEND_FISHING,
        SHIP_IS_FISHING,
        SHIP_OPEN_SKIP_POPUP,
        SHIP_SKIP,
        SHIP_SKIP_DONE,
        SHIP_SEND_MORE_LATER,
        SHIP_LEVEL_UP,
        SHIP_DONE,

        SONAR_START,
        SONAR_INTRODUCTION,
        SONAR_ACTIVATE_BOOSTER,
        SONAR_FINISHED,

        DYNAMITE_START,
        DYNAMITE_INTRODUCTION,
        DYNAMITE_ACTIVATE_BOOSTER,
        DYNAMITE_FINISHED,

        SUPERPULL_INTRODUCTION,
        SUPERPULL_START_CATCH,
        SUPERPULL_ACTIVATE_BOOSTER,
        SUPERPULL_ACTIVATE_BOOSTER_DONE,
        SUPERPULL_DONE,

        SLOWMO_INTRODUCTION,
        SLOWMO_START_CATCH,
        SLOWMO_ACTIVATE_BOOSTER,
        SLOWMO_ACTIVATE_BOOSTER_DONE,
        SLOWMO_DONE
    }
}
