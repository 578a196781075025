/*
 * Keeps the HC, SC and ENERGY balances in a dictionary of CurrencyVO, persists them and fires
 * CurrencyUpdatedSignal after each change. InitDefinitions has to run before FillWithDefaults,
 * FillFromPO or any balance call, since those read the entries it creates. Tick runs every frame
 * and grants energy for each whole refill period elapsed since TimestampLastRefill. Removals and
 * sets on a full regenerating currency start that clock. Timestamps are local DateTime values
 * stored via ToBinary.
 */
using System;
using System.Collections.Generic;
using Briletec.Persistence;
using UnityEngine;
using Zenject;

namespace Briletec
{
    public class CurrencyService : PersistentModel<CurrencyServicePO>, ITickable
    {
        [Inject]
        private CurrencyUpdatedSignal currencyUpdatedSignal;
        
        private readonly Dictionary<CurrencyType, CurrencyVO> currencyDict = new Dictionary<CurrencyType, CurrencyVO>();

        public void InitDefinitions()
        {
            currencyDict[CurrencyType.HC] = new CurrencyVO(CurrencyType.HC, 0);
            currencyDict[CurrencyType.SC] = new CurrencyVO(CurrencyType.SC, 0);
            // Only ENERGY gets a refill rate, so it is the only currency Tick refills; HC and SC
            // keep the default maximum of int.MaxValue.
            currencyDict[CurrencyType.ENERGY] = new CurrencyVO(CurrencyType.ENERGY, 0, BalancingValues.MAX_ENERGY, BalancingValues.ENERGY_REFILL_RATE);
        }

        public void Tick()
        {
            foreach (CurrencyVO currencyVO in currencyDict.Values)
            {
                if (currencyVO.IsRegeneratingCurrency())
                {
                    CheckCurrencyRefill(currencyVO);
                }
            }
        }

        public void CheckCurrencyRefill(CurrencyVO currencyVO)
        {
            if (currencyVO.IsFull())
            {
                return;
            }
            
            // Elapsed time is measured from the start of the current refill period, not from the
            // last Tick.
            TimeSpan timeSinceRefillStart = DateTime.Now.Subtract(DateTime.FromBinary(currencyVO.TimestampLastRefill));

            // Whole periods only: with a 300 s rate and 700 s elapsed, amount is 2 and 100 s of
            // progress stays pending.
            int amount = (int)(timeSinceRefillStart.TotalSeconds / currencyVO.RefillRateInSeconds);
            if (amount > 0)
            {
                int missingAmount = currencyVO.MaxAmount - currencyVO.Amount;
                amount = Mathf.Min(amount, missingAmount);

                currencyVO.Amount += amount;

                // The stamp moves forward only by the periods granted, so leftover time carries
                // over; in the example it advances 600 s and keeps the 100 s.
                currencyVO.TimestampLastRefill = DateTime.FromBinary(currencyVO.TimestampLastRefill)
                    .AddSeconds(currencyVO.RefillRateInSeconds * amount)
                    .ToBinary();

                if (currencyVO.IsFull())
                {
                    // A full currency has no running clock; both stamps are cleared until a
                    // removal or set starts a new one.
                    currencyVO.TimestampLastRefill = 0;
                    currencyVO.TimeStampWhenEnergyIsFull = 0;
                }
                
                CurrencyUpdated(currencyVO.CurrencyType);
            }
        }

        /// <summary>
        /// Every change saves the whole model before listeners hear of it, so the batch methods
        /// below save once per entry.
        /// </summary>
        private void CurrencyUpdated(CurrencyType type)
        {
            PersistModel();
            currencyUpdatedSignal.Fire(new CurrencyUpdatedSignal.Parameter(type));
        }
        
        public CurrencyVO GetCurrency(CurrencyType type)
        {
            CurrencyVO currencyVO;
            // Unknown types yield null instead of throwing, unlike the indexer used in CanAfford
            // and in the internal add and set.
            currencyDict.TryGetValue(type, out currencyVO);

            return currencyVO;
        }

        public void SetCurrency(CurrencyType currencyType, int amount)
        {
            InternalSetCurrency(currencyType, amount);
            
            CurrencyUpdated(currencyType);
        }

        public void SetCurrency(Dictionary<CurrencyType, int> currencyList)
        {
            if (currencyList == null)
            {
                return;
            }
            
            foreach (var pair in currencyList)
            {
                var currencyType = pair.Key;
                var amount = pair.Value;
                
                InternalSetCurrency(currencyType, amount);
                
                CurrencyUpdated(currencyType);
            }
        }

        public void FillCurrency(CurrencyType currencyType)
        {
            CurrencyVO currencyVO = GetCurrency(currencyType);
            if (currencyVO != null)
            {
                // No timestamps are touched; the next Tick sees a full currency and returns early.
                currencyVO.Amount = currencyVO.MaxAmount;
                
                CurrencyUpdated(currencyVO.CurrencyType);
            }
        }

        public void FillCurrency(List<CurrencyType> currencyList)
        {
            if (currencyList == null)
            {
                return;
            }
            
            currencyList.ForEach(FillCurrency);
        }

        public void DepleteCurrency(CurrencyType currencyType)
        {
            CurrencyVO currencyVO = GetCurrency(currencyType);
            if (currencyVO != null)
            {
                // Removes the whole balance through the normal removal path, so refill timing is
                // updated as for any spend.
                InternalRemoveCurrency(currencyVO.CurrencyType, currencyVO.Amount);
                
                CurrencyUpdated(currencyVO.CurrencyType);
            }
        }

        public void AddCurrency(CurrencyType currencyType, int amount)
        {
            InternalAddCurrency(currencyType, amount);
            
            CurrencyUpdated(currencyType);
        }

        public void AddCurrency(Dictionary<CurrencyType, int> currencyList)
        {
            if (currencyList == null)
            {
                return;
            }
            
            
            foreach (var pair in currencyList)
            {
                var currencyType = pair.Key;
                var amount = pair.Value;
                InternalAddCurrency(currencyType, amount);
                CurrencyUpdated(currencyType);
            }
        }

        public void RemoveCurrency(CurrencyType currencyType, int amount)
        {
            InternalRemoveCurrency(currencyType, amount);
            
            CurrencyUpdated(currencyType);
        }

        public void RemoveCurrency(Dictionary<CurrencyType, int> currencyList)
        {
            if (currencyList == null)
            {
                return;
            }
            
            foreach (var pair in currencyList)
            {
                var currencyType = pair.Key;
                var amount = pair.Value;
                InternalRemoveCurrency(currencyType, amount);
                CurrencyUpdated(currencyType);
            }
        }

        /// <summary>
        /// A null cost is treated as free; otherwise the first unaffordable entry ends the check
        /// with false.
        /// </summary>
        public bool CanAfford(Dictionary<CurrencyType, int> currencyList)
        {
            if (currencyList == null)
            {
                return true;
            }
            bool canAfford = true;
            foreach (var pair in currencyList)
            {
                var currencyType = pair.Key;
                var amount = pair.Value;
                if (!CanAfford(currencyType, amount))
                {
                    canAfford = false;
                    break;
                }
            }

            return canAfford;
        }

        public bool CanAfford(CurrencyType currencyType, int amount)
        {
            // Throws KeyNotFoundException for a type that InitDefinitions did not create.
            return currencyDict[currencyType].Amount >= amount;
        }

        private void InternalSetCurrency(CurrencyType currencyType, int amount)
        {
            var currency = currencyDict[currencyType];
            // Only leaving the full state starts a refill clock; setting a value while already
            // below max leaves the stamps as they are.
            if (currency.IsRegeneratingCurrency() && currency.IsFull() && amount < currency.MaxAmount)
            {
                // With max 10, rate 300 s and a new amount of 7, full is reached 900 s from now.
                currency.TimeStampWhenEnergyIsFull = DateTime.Now.AddSeconds(currency.RefillRateInSeconds * (currency.MaxAmount - amount)).ToBinary();
                currency.TimestampLastRefill = DateTime.Now.ToBinary();
            }
            currency.Amount = amount;
        }

        private void InternalRemoveCurrency(CurrencyType currencyType, int amount)
        {
            // Negative amounts are treated as zero, and at most the current balance is removed, so
            // the balance never goes below zero.
            amount = Mathf.Max(0, amount);
            var currency = GetCurrency(currencyType);
            if (currency != null)
            {
                int amountToRemove = Math.Min(currency.Amount, amount);
                if (currency.IsRegeneratingCurrency())
                {
                    // From full, the clock starts now; otherwise the existing full time is pushed
                    // back by one period per removed unit, e.g. removing 2 at 300 s adds 600 s.
                    if (currency.IsFull())
                    {
                        currency.TimeStampWhenEnergyIsFull = DateTime.Now.AddSeconds(currency.RefillRateInSeconds * amountToRemove).ToBinary();
                        currency.TimestampLastRefill = DateTime.Now.ToBinary();
                    }
                    else
                    {
                        currency.TimeStampWhenEnergyIsFull = DateTime.FromBinary(currency.TimeStampWhenEnergyIsFull)
                            .AddSeconds(currency.RefillRateInSeconds * amountToRemove)
                            .ToBinary();
                    }
                }


                currency.Amount -= amountToRemove;
            }
        }

        private void InternalAddCurrency(CurrencyType currencyType, int amount)
        {
            // Negative amounts add nothing; no cap at MaxAmount is applied here and no timestamp
            // changes.
            currencyDict[currencyType].Amount += Math.Max(0, amount);
        }
        
        public override CurrencyServicePO GetPO()
        {
            CurrencyServicePO btsPO = new CurrencyServicePO();
            foreach (var pair in currencyDict)
            {
                // Keys are the enum values cast to int, matching the integer keys that FillFromPO
                // casts back.
                btsPO.Currency[(int)pair.Key] = pair.Value.GetPO();
            }
            
            return btsPO;
        }
        
        /// <summary>
        /// Sets the starting balances with ENERGY full, so its refill stamps stay at their initial
        /// zero.
        /// </summary>
        public override void FillWithDefaults()
        {
            currencyDict[CurrencyType.HC].Amount = BalancingValues.START_HC;
            currencyDict[CurrencyType.SC].Amount = BalancingValues.START_SC;
            currencyDict[CurrencyType.ENERGY].Amount = BalancingValues.MAX_ENERGY;
        }

        /// <summary>
        /// Saved entries with no matching currency are skipped; max and refill rate are not saved
        /// and stay as InitDefinitions set them.
        /// </summary>
        public override void FillFromPO(CurrencyServicePO po)
        {
            foreach (var pair in po.Currency)
            {
                CurrencyVO currencyVO = GetCurrency((CurrencyType) pair.Key);
                if (currencyVO != null)
                {
                    currencyVO.FillFromPO(pair.Value);
                }
            }
        }
    }
}
