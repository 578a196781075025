/*
 * Owns the fixed set of ships and ties them to fishground progress and to saving. Ships are
 * created from definitions, and each unlocks once enough fishgrounds are unlocked. A ship counts
 * as busy while an unlocked fishground carries its id. Any change a ship reports persists the
 * model and fires the ship signal. Only unlocked ships are saved, and both load paths end with a
 * silent unlock check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Briletec.Persistence;
using UnityEngine;
using Zenject;

namespace Briletec
{
    public class ShipService : PersistentModel<ShipServicePO>
    {
        [Inject]
        private ShipUpdatedSignal shipUpdatedSignal;

        [Inject]
        private OpenPopupSignal openPopupSignal;

        [Inject]
        private SpotService spotService;

        public Dictionary<int, ShipVO> ShipCollection = new Dictionary<int, ShipVO>();

        public ShipService()
        {

        }

        public void InitDefinitions(Definition.ShipUpgradeDefinitionList shipUpgradeDefinitionList)
        {

            for (int i = 0; i < BalancingValues.MAX_SHIPS; i++)
            {
                // Ids start at 500, so i = 2 gives ship 502. The unlock threshold comes from the
                // same index, so FISHGROUNDS_FOR_SHIP_UNLOCK needs MAX_SHIPS entries. Levels start
                // at 0, so five upgrade definitions give a MaxLevel of 4.
                ShipVO newShipVO = new ShipVO
                {
                    Id = 500 + i,
                    ShipUpgradeDefinition = shipUpgradeDefinitionList.ShipUpgradeDefinition,
                    FishgroundsNeededForUnlock = BalancingValues.FISHGROUNDS_FOR_SHIP_UNLOCK[i],
                    Level = new LevelVO
                    {
                        MaxLevel = shipUpgradeDefinitionList.ShipUpgradeDefinition.Count - 1 // level starts at 0
                    }
                };

                // Every change a ship reports goes through OnShipUpdated, which saves it and
                // broadcasts it.
                newShipVO.ValuesUpdated += OnShipUpdated;

                ShipCollection.Add(newShipVO.Id, newShipVO);
            }
        }

        private void OnShipUpdated(ShipVO shipVO)
        {
            PersistModel();
            shipUpdatedSignal.Fire(shipVO);
        }

        public ShipVO GetShip(int id)
        {
            // The dictionary indexer throws KeyNotFoundException for an id outside 500 to 500 +
            // MAX_SHIPS - 1.
            return ShipCollection[id];
        }

        public void CheckShipUnlocks(bool showNotification = true)
        {
            int unlockedFishgrounds = spotService.UnlockedFishgrounds;

            foreach (ShipVO shipVO in ShipCollection.Values)
            {
                // The threshold is inclusive, so with 3 unlocked fishgrounds a ship needing 3
                // unlocks. The IsLocked check keeps an already unlocked ship from being set back
                // to level 1.
                if (unlockedFishgrounds >= shipVO.FishgroundsNeededForUnlock && shipVO.IsLocked())
                {
                    shipVO.Level.CurrentLevel = 1;
                    shipUpdatedSignal.Fire(shipVO);

                    if (showNotification)
                    {
                        openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.UnlockShipPopup,
                                       new UnlockShipPopupProperties(shipVO.Id)));
                    }
                }
            }
        }

        public List<ShipVO> GetFreeShips()
        {
            return ShipCollection.Values.Where(shipVO => !shipVO.IsLocked() && IsShipFree(shipVO)).ToList();
        }

        public List<ShipVO> GetBusyShips()
        {
            return ShipCollection.Values.Where(shipVO => !shipVO.IsLocked() && !IsShipFree(shipVO)).ToList();
        }

        public bool IsShipFree(ShipVO shipVO)
        {
            List<FishgroundVO> fishgrounds = spotService.GetUnlockedFishgrounds();
            // Only unlocked fishgrounds are checked, so an id left on a locked fishground does not
            // make the ship busy.
            return fishgrounds.Count(f => f.ShipId == shipVO.Id) == 0;
        }

        public FishgroundVO GetFishgroundForShip(ShipVO shipVO)
        {
            List<FishgroundVO> fishgrounds = spotService.GetUnlockedFishgrounds();
            return fishgrounds.Find(f => f.ShipId == shipVO.Id);
        }

        public int GetTotalEquipmentCatchForAllShip()
        {
            // Sums over every ship, locked ones included.
            return ShipCollection.Values.Sum(shipVO => shipVO.EquipmentPerHour);
        }

        public override ShipServicePO GetPO()
        {
            ShipServicePO po = new ShipServicePO();

            foreach (ShipVO shipVO in ShipCollection.Values)
            {
                // Locked ships are not saved, so on load they keep their initial state until
                // CheckShipUnlocks unlocks them.
                if (shipVO.IsLocked())
                    continue;

                po.Ships.Add(shipVO.GetPO());
            }

            return po;
        }

        public override void FillWithDefaults()
        {
            CheckShipUnlocks(false);
        }

        public override void FillFromPO(ShipServicePO po)
        {
            foreach (ShipPO shipPO in po.Ships)
            {

                ShipVO shipVO;
                // Saved ids that no longer match a ship are skipped.
                ShipCollection.TryGetValue(shipPO.Id, out shipVO);

                if (shipVO != null)
                {
                    shipVO.FillFromPO(shipPO);
                }
            }

            // Runs without popups, so ships earned by fishgrounds unlocked since the save, or
            // missing from it, unlock without a notification.
            CheckShipUnlocks(false);
        }
    }
}
