/*
 * Builds sound id strings at runtime by adding a random digit or an enum value name to a fixed
 * prefix, to match the generated SoundId fields.
 */
using System;

namespace Briletec
{
	public partial class SoundId
	{
		public static string GetMoveSound()
		{
			System.Random random = new System.Random();
			// Next(1, 4) excludes 4, so the result is GP_Move_01, GP_Move_02 or GP_Move_03.
			string moveSfxName = "GP_Move_0" + random.Next(1, 4);
			return moveSfxName;
		}

		public static string GetFindFishSfx(RarityEnum rarityEnum)
		{
			// This uses the enum value name, so a value named EPIC gives GP_FindFish_EPIC.
			return "GP_FindFish_" + rarityEnum;
		}

		public static string GetRarityShortSfx(RarityEnum rarityEnum)
		{
			return "GP_RarityShort_" + rarityEnum;
		}

		public static string GetRarityLongSfx(RarityEnum rarityEnum)
		{
			return "GP_RarityLong_" + rarityEnum;
		}

		public static string GetItemSfx(ItemTypeEnum itemType, int ItemId, RarityEnum rarity)
		{
			return string.Empty;
		}

		public static string GetEnvironmentMusid(EnvironmentCategoryEnum environmentCategoryEnum)
		{
			return "MU_Gameplay_" + environmentCategoryEnum;
		}
	}
}
