/*
 * Holds one currency's balance, optional cap and refill rate, plus two DateTime.ToBinary stamps:
 * the start of the current refill period and the moment the balance will be full. It also exposes
 * the currency as an IItem and copies to and from CurrencyPO.
 */
using System;
using Briletec.Persistence;

namespace Briletec
{
    public class CurrencyVO : IItem
    {
        public CurrencyType CurrencyType;
        public int Amount;
        public int MaxAmount;
        public int RefillRateInSeconds;
        public long TimestampLastRefill;
        public long TimeStampWhenEnergyIsFull;

        /// <summary>
        /// The defaults make a currency uncapped and non-regenerating; a positive refill rate is
        /// what marks it as regenerating.
        /// </summary>
        public CurrencyVO(CurrencyType currencyType, int amount, int maxAmount = int.MaxValue, int refillRateInSeconds = 0)
        {
            this.CurrencyType = currencyType;
            this.Amount = amount;
            this.MaxAmount = maxAmount;
            this.RefillRateInSeconds = refillRateInSeconds;
        }

        public bool IsRegeneratingCurrency()
        {
            return RefillRateInSeconds > 0;
        }
        
        public bool IsFull()
        {
            // Uses >= so a balance pushed above the cap still counts as full.
            return Amount >= MaxAmount;
        }
        
        public TimeSpan GetTimeSpanUntilNextRefill()
        {
            TimeSpan timeSpan;
            if (IsFull())
            {
                timeSpan = TimeSpan.FromSeconds(0);
            }
            else
            {
                TimeSpan timeSinceRefillStart = DateTime.Now.Subtract(DateTime.FromBinary(TimestampLastRefill));

                // Gives the seconds left in the current period: with a 300 s rate and 120 s
                // elapsed since TimestampLastRefill, 180 s remain.
                timeSpan = TimeSpan.FromSeconds(RefillRateInSeconds - timeSinceRefillStart.TotalSeconds);
            }
            
            

            return timeSpan;
        }
        
        public TimeSpan GetTimeSpanUntilCompleteRefill()
        {
            TimeSpan timeSpan;
            if (IsFull())
            {
                timeSpan = TimeSpan.FromSeconds(0);
            }
            else
            {
                // Reads the precomputed full-time stamp rather than deriving it from Amount and
                // the rate.
                timeSpan = DateTime.FromBinary(TimeStampWhenEnergyIsFull).Subtract(DateTime.Now);
            }

            return timeSpan;
        }
        
        public ItemTypeEnum ItemType
        {
            get { return ItemTypeEnum.CURRENCY; }
        }

        public int ItemId
        {
            get { return (int)this.CurrencyType; }
        }

        public RarityEnum Rarity
        {
            get { return RarityEnum.COMMON; }
        }

        /// <summary>
        /// Only the balance and stamps are copied; type, cap and rate are not part of the saved
        /// data.
        /// </summary>
        public CurrencyPO GetPO()
        {
            CurrencyPO currencyPO = new CurrencyPO()
            {
                Amount = this.Amount,
                TimestampLastRefill = this.TimestampLastRefill,
                TimeStampWhenEnergyIsFull = this.TimeStampWhenEnergyIsFull
            };
            
            return currencyPO;
        }
        
        public void FillFromPO(CurrencyPO po)
        {
            Amount = po.Amount;
            TimestampLastRefill = po.TimestampLastRefill;
            TimeStampWhenEnergyIsFull = po.TimeStampWhenEnergyIsFull;
        }
    }
}
