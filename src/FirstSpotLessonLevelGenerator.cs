/*
 * Builds the first spot lesson level as a scripted sequence rather than a grid: only the start
 * position is set. The ten fake items mix empties with two always-winning fish and two
 * soft-currency rewards.
 */
using UnityEngine;

namespace Briletec
{
	public class FirstSpotLessonLevelGenerator : AbstractTutorialLevelGenerator, ILevelGenerator
	{
	    public GeneratedLevel GenerateLevel(SpotVO spotVO, Vector2 startPosition, EquipmentSetVO equipmentSetVO,
            bool spawnBossFishPossible, bool spawnBossFish, CastResult castResult)
		{
			Debug.Log("FirstSpotLessonLevelGenerator GenerateLevel");
	        GeneratedLevel generatedLevel = new GeneratedLevel(BalancingValues.COLUMNS, BalancingValues.ROWS)
	        {
	            StartPosition = startPosition
	        };

			// One empty item instance is reused for every blank slot in the sequence.
			var emptyLevelItem = new EmptyLevelItem();

			//build completly fake array 
	        generatedLevel.FakeItems = new System.Collections.Generic.List<ILevelItem>()
	        {
	            emptyLevelItem,
				emptyLevelItem,
				BuildFishLevelItem(1098, spotVO.Definition.Id, FishSizeCategoryEnum.D, 0.1f, true),
	            emptyLevelItem,
				BuildSoftCurrencyLevelItem(5),
				emptyLevelItem,
	            BuildFishLevelItem(1098, spotVO.Definition.Id, FishSizeCategoryEnum.D, 0.1f, true),
				emptyLevelItem,
				BuildSoftCurrencyLevelItem(3),
	            emptyLevelItem
	        };

	        return generatedLevel;
		}
	}
}
