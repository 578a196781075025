/*
 * Builds the second spot lesson level as a scripted ten-item sequence with no grid placement.
 * Empties surround two soft-currency rewards and two fish: the first is category C with CustomFFF
 * 8, and the second is a default category D fish.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Briletec
{
	public class SecondSpotLessonLevelGenerator : AbstractTutorialLevelGenerator, ILevelGenerator
	{
	    public GeneratedLevel GenerateLevel(SpotVO spotVO, Vector2 startPosition, EquipmentSetVO equipmentSetVO, 
	        bool spawnBossFishPossible, bool spawnBossFish, CastResult castResult)
		{
			Debug.Log("SecondSpotLessonLevelGenerator GenerateLevel");

	        GeneratedLevel generatedLevel = new GeneratedLevel(BalancingValues.COLUMNS, BalancingValues.ROWS)
	        {
	            StartPosition = startPosition
	        };

			// One empty item instance fills every blank slot.
			var emptyLevelItem = new EmptyLevelItem();

			//build completly fake array 
	        generatedLevel.FakeItems = new List<ILevelItem>()
	        {
	            emptyLevelItem,
				BuildSoftCurrencyLevelItem(7), 
                emptyLevelItem,
                BuildFishLevelItem(1098, spotVO.Definition.Id, FishSizeCategoryEnum.C, 8f),
                emptyLevelItem,
				BuildSoftCurrencyLevelItem(4), 
                emptyLevelItem,
                BuildFishLevelItem(1099, spotVO.Definition.Id, FishSizeCategoryEnum.D),
				emptyLevelItem,
	            emptyLevelItem
	        };

	        return generatedLevel;
		}
	}
}
