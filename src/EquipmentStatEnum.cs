/*
 * Equipment stat keys grouped as combat stats, distribution bonuses and guaranties, used as lookup
 * keys by IEquipmentStats.
 */
namespace Briletec
{
	public enum EquipmentStatEnum
	{
		Attack,
		Strength,
		Speed,
		CritChance,
		CritPower,

		FishRarityDistributionBonus,
		FishSizeDistributionBonus,
		FishTileDistributionBonus,

		MinRarityGuaranty,
		CatchOfTheDayGuaranty,
		BossFishGuaranty
	}
}
