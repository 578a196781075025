/*
 * Builds the sonar lesson level from two fish, two hard-currency items and two equipment items,
 * placed on random free cells with the start cell excluded, plus cast tease items from the cast
 * result. Equipment items come from a local helper that uses the injected equipment service.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Briletec
{
	public class SonarLessonLevelGenerator : AbstractTutorialLevelGenerator, ILevelGenerator
	{
		[Inject] private FishService fishService;
		[Inject] private EquipmentService equipmentService;

		public GeneratedLevel GenerateLevel(SpotVO spotVO, Vector2 startPosition, EquipmentSetVO equipmentSetVO,
            bool spawnBossFishPossible, bool spawnBossFish, CastResult castResult)
		{
			Debug.Log("SonarLessonLevelGenerator GenerateLevel");
	        GeneratedLevel generatedLevel = new GeneratedLevel(BalancingValues.COLUMNS, BalancingValues.ROWS)
			{
				StartPosition = startPosition,
				TeaseStartItems = BalancingValues.GetCastTeaseItems(castResult)
			};

			var rand = new System.Random();

			var levelItems = new List<ILevelItem>
			{
				BuildFishLevelItem(1000, spotVO.Definition.Id, FishSizeCategoryEnum.D),
				BuildFishLevelItem(1001, spotVO.Definition.Id, FishSizeCategoryEnum.D),

				BuildHardCurrencyLevelItem(1),
				BuildHardCurrencyLevelItem(2),

				BuildEquipmentLevelItem(3001, 1),
				BuildEquipmentLevelItem(3101, 1),
			};

			StartPosLevelItem startPosLevelItem = new StartPosLevelItem();
			// The start cell is occupied just long enough for GetFreePositions to leave it out, so
			// no item is placed on it.
			generatedLevel.AddLevelItem(startPosition, startPosLevelItem);

			var freePositions = generatedLevel.GetFreePositions();

			generatedLevel.Items.Remove(startPosLevelItem); // we do not want to shuffle the startposition used element

			freePositions.Shuffle(rand);

			// Six items need at least six free cells.
			for (int index = 0; index < levelItems.Count; index++)
			{
				Vector2 position = freePositions[index];

				generatedLevel.AddLevelItem(position, levelItems[index]);

				generatedLevel.FishLevelItems.Add(levelItems[index] as FishLevelItem);
			}

			return generatedLevel;
		}

		/// <summary>
		/// Looks up the equipment by id and wraps it with the given amount.
		/// </summary>
		private EquipmentItem BuildEquipmentLevelItem(int id, int amount)
		{
			EquipmentVO equipmentVO = equipmentService.GetEquipment(id);

			EquipmentItem equipmentItem = new EquipmentItem()
			{
				EquipmentVO = equipmentVO, Amount = amount
			};

			return equipmentItem;
		}
	}
}
