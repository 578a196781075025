/*
 * Builds the dynamite lesson level from a fixed set of three fish and four soft-currency items.
 * They are scattered at random over the grid cells left free around the start position, and the
 * cast tease items come from the cast result.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Briletec
{
	public class DynamiteLessonLevelGenerator : AbstractTutorialLevelGenerator, ILevelGenerator
	{
		public GeneratedLevel GenerateLevel(SpotVO spotVO, Vector2 startPosition, EquipmentSetVO equipmentSetVO, 
        	bool spawnBossFishPossible, bool spawnBossFish, CastResult castResult)
		{
			Debug.Log("DynamiteLessonLevelGenerator GenerateLevel");
			GeneratedLevel generatedLevel = new GeneratedLevel(BalancingValues.COLUMNS, BalancingValues.ROWS)

	        { 
				StartPosition = startPosition,
				TeaseStartItems = BalancingValues.GetCastTeaseItems(castResult)
			};

			var rand = new System.Random();

			var levelItems = new List<ILevelItem>
			{
				BuildFishLevelItem(1014, spotVO.Definition.Id, FishSizeCategoryEnum.D),
				BuildFishLevelItem(1015, spotVO.Definition.Id, FishSizeCategoryEnum.D),
				BuildFishLevelItem(1017, spotVO.Definition.Id, FishSizeCategoryEnum.D),

				BuildSoftCurrencyLevelItem(5),
				BuildSoftCurrencyLevelItem(7),
				BuildSoftCurrencyLevelItem(3),
				BuildSoftCurrencyLevelItem(4),
			};

			StartPosLevelItem startPosLevelItem = new StartPosLevelItem();
			// Occupying the start cell before asking for free positions keeps it out of that list,
			// so no item lands on the player's start.
			generatedLevel.AddLevelItem(startPosition, startPosLevelItem);

			var freePositions = generatedLevel.GetFreePositions();

			generatedLevel.Items.Remove(startPosLevelItem); // we do not want to shuffle the startposition used element

			freePositions.Shuffle(rand);

			// Needs at least seven free cells, or the indexer throws.
			for (int index = 0; index < levelItems.Count; index++)
			{
				Vector2 position = freePositions[index];

				generatedLevel.AddLevelItem(position, levelItems[index]);

				generatedLevel.FishLevelItems.Add(levelItems[index] as FishLevelItem);
			}

			return generatedLevel;
		}
	}
}
