/*
 * Keeps a booster inventory for each type, creating entries on demand and saving through
 * PersistentModel. GetBooster is the single way in: looking up a missing type inserts an entry
 * with zero amount, so even reads can grow the dictionary. Changes to amount or unlock state save
 * the model and fire BoosterUpdatedSignal.
 */
using System.Collections.Generic;
using Briletec.Persistence;

namespace Briletec
{
    public class BoosterService : PersistentModel<BoosterServicePO>
    {
        [Zenject.InjectAttribute]
        private BoosterUpdatedSignal boosterUpdatedSignal;



        public readonly Dictionary<BoosterType, BoosterVO> BoosterInventory = new Dictionary<BoosterType, BoosterVO>();


    
        public void InitDefinitions()
        {

        }

        /// <summary>
        /// Never returns null; the first request for a type adds a locked, empty entry.
        /// </summary>
        public BoosterVO GetBooster(BoosterType boosterType)
        {
            BoosterInventory.TryGetValue(boosterType,out BoosterVO boosterVo);
            if (boosterVo==null)
            {
                boosterVo = new BoosterVO(boosterType, 0);
                BoosterInventory.Add(boosterType,boosterVo);
            }

            return boosterVo;
        }


        public int GetBoosterCount(BoosterType boosterType)
        {
            return GetBooster(boosterType).Amount;
        }


        /// <summary>
        /// Adds amount to the stored total, creating the entry if needed, then saves and notifies.
        /// </summary>
        public void AddBooster(BoosterType boosterType, int amount)
        {
            BoosterVO boosterVo = GetBooster(boosterType);
            boosterVo.Amount += amount;
            PersistModel();
            boosterUpdatedSignal.Fire(boosterVo);
        }


        public void UnlockBooster(BoosterType boosterType)
        {
            BoosterVO boosterVo = GetBooster(boosterType);
            if (!boosterVo.IsUnocked)
            {
                boosterVo.IsUnocked = true;
                PersistModel();
                boosterUpdatedSignal.Fire(boosterVo);
            }
        }


        /// <summary>
        /// Does nothing at zero, so this method never takes the amount below zero.
        /// </summary>
        public void ConsumeBooster(BoosterType boosterType)
        {
            BoosterVO boosterVo = GetBooster(boosterType);
            if (boosterVo.Amount > 0)
            {
                BoosterInventory[boosterType].Amount--;
                PersistModel();
                boosterUpdatedSignal.Fire(boosterVo);
            }
        }

        public override BoosterServicePO GetPO()
        {
            BoosterServicePO boosterServicePo = new BoosterServicePO();
            foreach (BoosterVO boosterVO in BoosterInventory.Values)
            {
                // Only entries with stock or an unlock are saved, so the empty locked entries that
                // lookups create are not stored.
                if (boosterVO.Amount> 0 || boosterVO.IsUnocked)
                {
                    boosterServicePo.BoosterList.Add(boosterVO.GetPO());
                }
            }

            return boosterServicePo;
        }

        public override void FillWithDefaults()
        {

        }

        /// <summary>
        /// Each saved entry overwrites the in-memory entry for its type, which GetBooster creates
        /// if it is absent.
        /// </summary>
        public override void FillFromPO(BoosterServicePO po)
        {
            foreach (BoosterPO boosterPO in po.BoosterList)
            {
                BoosterType boosterType=(BoosterType) boosterPO.BoosterType;
                BoosterVO boosterVo = GetBooster(boosterType);
                if (boosterVo != null)
                {
                    boosterVo.FillFromPO(boosterPO);
                }
            }
        }
    }
}
