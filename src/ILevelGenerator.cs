/*
 * Builds a GeneratedLevel for a spot from a start position, an equipment set, two boss-fish flags
 * and the cast result.
 */
namespace Briletec
{
using UnityEngine;
public interface ILevelGenerator
	{
		GeneratedLevel GenerateLevel(SpotVO spotVO, Vector2 startPosition,
			EquipmentSetVO equipmentSetVO, bool spawnBossFishPossible, bool spawnBossFish, CastResult castResult);
	}
}
