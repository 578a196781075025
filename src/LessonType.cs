/*
 * Tutorial lessons matching LessonStep's blocks, with NONE at 0 as the default.
 */
namespace Briletec {
	public enum LessonType {
		NONE,
		FIRST_SPOT,
		UPGRADE_FISH,
		SECOND_SPOT,
		TACKLE_BOX,
		THIRD_SPOT,
		SHIP,
		BOOSTER_SONAR,
		BOOSTER_DYNAMITE,
		BOOSTER_SUPERPULL,
		BOOSTER_SLOWMO
	}
}
