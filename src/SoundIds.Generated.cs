/*
 * Defines each sound id as a static string whose value equals its field name. InitSoundStep uses
 * these values both as asset names in the "sound" bundle and as keys for the sound service. The
 * SoundId helpers rebuild several of them from prefixes.
 */
namespace Briletec
{
	/// <summary>
	/// Auto generated
	/// </summary>
	public partial class SoundId
	{
		/// <summary>
		/// Each value must stay equal to the clip's asset name, since the id is used directly to
		/// load the clip.
		/// </summary>
		public static readonly string UI_Generic = "UI_Generic";
		public static readonly string UI_Locked = "UI_Locked";
		public static readonly string UI_Purchase = "UI_Purchase";
		public static readonly string GP_ItemUpgrade = "GP_ItemUpgrade";
		public static readonly string GP_ItemResearch = "GP_ItemResearch";
		public static readonly string GP_LineCastLoop = "GP_LineCastLoop";
		/// <summary>
		/// GetMoveSound builds these three names from "GP_Move_0" plus 1 to 3, so renaming one or
		/// adding a fourth also requires changing that helper.
		/// </summary>
		public static readonly string GP_Move_01 = "GP_Move_01";
		public static readonly string GP_Move_02 = "GP_Move_02";
		public static readonly string GP_Move_03 = "GP_Move_03";
		public static readonly string GP_LineCast_Poor = "GP_LineCast_Poor";
		public static readonly string GP_LineCast_Mediocre = "GP_LineCast_Mediocre";
		public static readonly string GP_LineCast_Good = "GP_LineCast_Good";
		public static readonly string GP_SoftCurrency = "GP_SoftCurrency";
		public static readonly string GP_HardCurrency = "GP_HardCurrency";
		/// <summary>
		/// Each suffix must equal the RarityEnum value name that GetFindFishSfx appends to
		/// GP_FindFish_.
		/// </summary>
		public static readonly string GP_FindFish_COMMON = "GP_FindFish_COMMON";
		public static readonly string GP_FindFish_RARE = "GP_FindFish_RARE";
		public static readonly string GP_FindFish_EPIC = "GP_FindFish_EPIC";
		public static readonly string GP_FindFish_LEGENDARY = "GP_FindFish_LEGENDARY";
		public static readonly string GP_FindFish_SUPREME = "GP_FindFish_SUPREME";
		/// <summary>
		/// GetRarityShortSfx appends the rarity name in the same way, so these five suffixes must
		/// also match the enum names.
		/// </summary>
		public static readonly string GP_RarityShort_COMMON = "GP_RarityShort_COMMON";
		public static readonly string GP_RarityShort_RARE = "GP_RarityShort_RARE";
		public static readonly string GP_RarityShort_EPIC = "GP_RarityShort_EPIC";
		public static readonly string GP_RarityShort_LEGENDARY = "GP_RarityShort_LEGENDARY";
		public static readonly string GP_RarityShort_SUPREME = "GP_RarityShort_SUPREME";
		/// <summary>
		/// GetRarityLongSfx follows the same pattern using the GP_RarityLong_ prefix.
		/// </summary>
		public static readonly string GP_RarityLong_COMMON = "GP_RarityLong_COMMON";
		public static readonly string GP_RarityLong_RARE = "GP_RarityLong_RARE";
		public static readonly string GP_RarityLong_EPIC = "GP_RarityLong_EPIC";
		public static readonly string GP_RarityLong_LEGENDARY = "GP_RarityLong_LEGENDARY";
		public static readonly string GP_RarityLong_SUPREME = "GP_RarityLong_SUPREME";
		public static readonly string GP_FindBadElement = "GP_FindBadElement";
		public static readonly string GP_BoosterDynamite = "GP_BoosterDynamite";
		public static readonly string GP_BoosterSonar = "GP_BoosterSonar";
		public static readonly string GP_BoosterSlowMo = "GP_BoosterSlowMo";
		public static readonly string GP_BoosterSuperPull = "GP_BoosterSuperPull";
		/// <summary>
		/// The Dial ids are declared after the booster ids but loaded earlier in InitSoundStep,
		/// because the order of declaration has no effect on loading.
		/// </summary>
		public static readonly string GP_DialSpin = "GP_DialSpin";
		public static readonly string GP_DialClick_Miss = "GP_DialClick_Miss";
		public static readonly string GP_DialClick_Mediocre = "GP_DialClick_Mediocre";
		public static readonly string GP_DialClick_Good = "GP_DialClick_Good";
		public static readonly string GP_DialClick_Critical = "GP_DialClick_Critical";
		public static readonly string GP_CatchSuccess = "GP_CatchSuccess";
		public static readonly string GP_CatchFail = "GP_CatchFail";
		public static readonly string GP_ShipSound = "GP_ShipSound";
		public static readonly string GP_FishgroundClick = "GP_FishgroundClick";
		public static readonly string GP_Win = "GP_Win";
		public static readonly string GP_Lose = "GP_Lose";
		public static readonly string AM_WorldMap = "AM_WorldMap";
		public static readonly string AM_Gameplay = "AM_Gameplay";
		public static readonly string MU_WorldMap = "MU_WorldMap";
		/// <summary>
		/// GetEnvironmentMusid never produces CatchMode, so callers have to use this field
		/// directly.
		/// </summary>
		public static readonly string MU_Gameplay_CatchMode = "MU_Gameplay_CatchMode";
		/// <summary>
		/// GetEnvironmentMusid appends the EnvironmentCategoryEnum value name to MU_Gameplay_, so
		/// these three suffixes must match those enum names.
		/// </summary>
		public static readonly string MU_Gameplay_TROPICAL = "MU_Gameplay_TROPICAL";
		public static readonly string MU_Gameplay_FOREST = "MU_Gameplay_FOREST";
		public static readonly string MU_Gameplay_ARCTIC = "MU_Gameplay_ARCTIC";
	}
}
