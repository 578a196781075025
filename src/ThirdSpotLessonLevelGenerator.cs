/*
 * Builds the third spot lesson level as a scripted sequence of eleven fake items with only the
 * start position set. The items are mostly empties, plus one hard and one soft currency reward, a
 * category D fish with CustomFFF 10, and a category C fish with default settings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Briletec
{
	public class ThirdSpotLessonLevelGenerator : AbstractTutorialLevelGenerator, ILevelGenerator
	{
	    public GeneratedLevel GenerateLevel(SpotVO spotVO, Vector2 startPosition, EquipmentSetVO equipmentSetVO, 
	        bool spawnBossFishPossible, bool spawnBossFish, CastResult castResult)
		{
			Debug.Log("TutorialThirdLevelGenerator GenerateLevel");
	        GeneratedLevel generatedLevel = new GeneratedLevel(BalancingValues.COLUMNS, BalancingValues.ROWS)
	        {
	            StartPosition = startPosition
	        };

			// Shared by every blank slot in the sequence.
			var emptyLevelItem = new EmptyLevelItem();

			//build completly fake array 
	        generatedLevel.FakeItems = new List<ILevelItem>()
	        {
	            emptyLevelItem,
				BuildHardCurrencyLevelItem(1), 
                emptyLevelItem,
				emptyLevelItem,
				BuildSoftCurrencyLevelItem(4), 
                emptyLevelItem,
                BuildFishLevelItem(1099, spotVO.Definition.Id, FishSizeCategoryEnum.D, 10f),
				emptyLevelItem,
				emptyLevelItem,
				BuildFishLevelItem(1098, spotVO.Definition.Id, FishSizeCategoryEnum.C),
	            emptyLevelItem,
	        };

	        return generatedLevel;
		}
	}
}
