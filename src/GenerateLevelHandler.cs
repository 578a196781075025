/*
 * Prepares each level. It resets the booster and per-level counters and advances the active spot's
 * boss fish countdown. It picks a start cell matching the cast result and asks the level generator
 * for the level. It then rolls a bonus bait, stores the level and turn count on the gameplay
 * model, and fires the result signal. Start cells come from a balancing grid, built once into a
 * static dictionary shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace Briletec
{
    public class GenerateLevelHandler
    {
        [Inject]
        private ILevelGenerator levelGenerator;
        [Inject]
        private GameplayModel gameplayModel;
        [Inject]
        private EquipmentService equipmentService;
        [Inject]
        private SpotService spotService;
        [Inject]
        private GenerateLevelResultSignal generateLevelResultSignal;
        
        /// <summary>
        /// Maps each cast result to the grid cells labelled with it; filled on first use and never
        /// rebuilt.
        /// </summary>
        private static Dictionary<CastResult, List<Vector2>> startFieldsList;

        //Executed before each level
        public void Execute(GenerateLevelSignal.Parameter parameter)
        {
            //reset boosters for start of new level
            gameplayModel.ResterBoosterCounter();
            gameplayModel.XpCounter = 0;
            gameplayModel.ScCounter = 0;
            gameplayModel.TurnCounter = 0;
            
            var spotVO = gameplayModel.ActiveSpotVO;

            bool canBossFishSpawn = spotService.CanBossFishSpawn(spotVO);

            bool isBossFishTry = false;

            if (canBossFishSpawn)
            {
                // A countdown of 0 makes this level a boss try. If the boss fish has not been
                // caught, the countdown restarts at BossFishSpawnUncaught; otherwise it stays 0
                // until a boss catch in CatchFishHandler rerolls it.
                if (spotVO.TriesLeftBeforeBossFishSpawn == 0)
                {
                    isBossFishTry = true;
                    
                    // if spot is finished reset boss fish catch interval and wait until boss fish is not "caught".
                    if (!spotVO.IsBossFishCaught())
                    {
                        spotVO.TriesLeftBeforeBossFishSpawn = spotVO.Definition.BossFishSpawnUncaught;
                    }
                }
                else
                {
                    // A countdown of 2 gives two ordinary levels (2 to 1, 1 to 0), and the third
                    // level is a boss try.
                    spotVO.TriesLeftBeforeBossFishSpawn--;
                }
            }

            Vector2 startPosition = GetStartPosition(parameter.CastResult);

            GeneratedLevel generatedLevel = levelGenerator.GenerateLevel(spotVO, startPosition, parameter.EquipmentSetVO, canBossFishSpawn, isBossFishTry, parameter.CastResult);
            
            RollBonusItem();

            gameplayModel.Level = generatedLevel;
            gameplayModel.TurnsLeft.Value = BalancingValues.TURNS_PER_LEVEL;

            generateLevelResultSignal.Fire(generatedLevel);
        }

        private void RollBonusItem()
        {
            System.Random rnd = new System.Random();
            
            // Draws a rarity from the balancing weights, then a random droppable bait of that
            // rarity; its id and count are stored on the model as the level's bonus.
            RarityEnum rarity = (RarityEnum)RandomHelper.WeightedRandom(rnd, BalancingValues.LEVEL_COMPLETE_BONUSITEM_RARITY);
            List<EquipmentVO> equipmentCollection =
                equipmentService.EquipmentCollection.Values
                    .Select(v => v)
                    .Where(v => v.Definition.EquipmentType == EquipmentTypeEnum.BAIT && v.Definition.Rarity == rarity && v.Definition.CanDrop)
                    .ToList();
                
            gameplayModel.BonusEquipmentId = equipmentCollection[rnd.Next(0, equipmentCollection.Count)].Definition.Id;
            // Next excludes its upper bound, hence the + 1: with a maximum of 3 the count is 1, 2
            // or 3.
            gameplayModel.BonusEquipmentCount = rnd.Next(1, BalancingValues.LEVEL_COMPLETE_MAX_ITEM_COUNT + 1);
        }

        private static Vector2 GetStartPosition(CastResult castResult)
        {
            // generate start position dictionary
            if (startFieldsList == null)
            {
                startFieldsList = new Dictionary<CastResult, List<Vector2>>();
                startFieldsList[CastResult.PERFECT] = new List<Vector2>();
                startFieldsList[CastResult.GOOD] = new List<Vector2>();
                startFieldsList[CastResult.OK] = new List<Vector2>();
                // The grid's first dimension is y and its second is x. Each cell value is cast to
                // a CastResult and must be PERFECT, GOOD or OK, or the dictionary lookup throws.
                for (int y = 0; y < BalancingValues.CastStartFields.GetLength(0); ++y)
                {
                    for (int x = 0; x < BalancingValues.CastStartFields.GetLength(1); ++x)
                    {
                        startFieldsList[(CastResult)BalancingValues.CastStartFields[y,x]].Add(new Vector2(x, y));
                    }
                }

            }
            List<Vector2> fieldList = startFieldsList[castResult];
            // Int Random.Range excludes the maximum, so every cell in the list can be picked.
            return fieldList[UnityEngine.Random.Range(0,fieldList.Count)];
        }
    }
}
