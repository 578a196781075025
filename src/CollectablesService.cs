/*
 * Schedules and pays out the seagull and video-bottle collectables. Each type has a timer whose id
 * is built from the enum name; spawning adds that timer, and when it finishes
 * CollectableReadyToSpawnSignal fires for that type. A type cannot spawn again while its timer
 * exists, and players below level 2 cannot spawn any. Collecting a seagull adds soft currency
 * directly, while collecting a bottle picks a random payout, writes it into the video-bottle
 * product definition and sends that product through BuyProductSignal.
 */
using Zenject;
using UnityEngine;
namespace Briletec
{
    public class CollectablesService
    {
        [Inject]
        private CollectableReadyToSpawnSignal collectableReadyToSpawnSignal;
        [Inject]
        private CollectCollectableSignal collectCollectableSignal;
        [Inject]
        private ProductService productService;
        [Inject]
        private BuyProductSignal buyProductSignal;
        [Inject]
        private IAdService adService; 
        [Inject]
        private PlayerService playerService;
        [Inject]
        private CurrencyService currencyService;
        [Inject]
        private TimerService timerService;
        [Inject]
        private TimerFinishedSignal timerFinishedSignal;
        [Inject]
        private SoundService soundService;

        /// <summary>
        /// Zenject calls this injected method after filling the fields, so the listeners are
        /// registered when the object is built.
        /// </summary>
        [Inject]
        private void Init()
        {
            collectCollectableSignal.Listen(OnCollectCollectable);
            timerFinishedSignal.Listen(OnTimerFinished);
           
        }

        /// <summary>
        /// Timer ids that belong to neither collectable are ignored.
        /// </summary>
        private void OnTimerFinished(TimerVO timerVO)
        {
            if (timerVO.TimerId == GetTimerId(CollectablesType.SEAGULL))
            {
                collectableReadyToSpawnSignal.Fire(new CollectableReadyToSpawnSignal.Parameter(CollectablesType.SEAGULL));
            }

            else if (timerVO.TimerId == GetTimerId(CollectablesType.VIDEO_BOTTLE))
            {
                collectableReadyToSpawnSignal.Fire(new CollectableReadyToSpawnSignal.Parameter(CollectablesType.VIDEO_BOTTLE));
            }
        }

        /// <summary>
        /// The level check comes first; any other collectable type returns false.
        /// </summary>
        public bool CanSpawnCollectable(CollectablesType collectablesType)
        {
            if (playerService.IsBelowLevel2())
            {
                return false;
            }
            switch (collectablesType)
            {
                case CollectablesType.SEAGULL:
                    return CanSpawnSeagul();
                case CollectablesType.VIDEO_BOTTLE:
                    return CanSpawnVideoBottle();
                default:
                    return false;
            }
        }


        private bool CanSpawnSeagul()
        {
            return !timerService.HasTimer(GetTimerId(CollectablesType.SEAGULL));
        }

        /// <summary>
        /// A bottle can spawn only when no bottle timer is pending and a rewarded video is ready
        /// for that placement.
        /// </summary>
        private bool CanSpawnVideoBottle()
        {
            if (timerService.HasTimer(GetTimerId(CollectablesType.VIDEO_BOTTLE)))
            {
                return false;
            }

            if (!IsBottleVideoAvailable())
            {
                return false;
            }

            return true;
        }

        public bool IsBottleVideoAvailable()
        {
            return adService.IsRewardedVideoAvalible("retryfishRewardVideo");
        }

        public void SpawnSeagul()
        {

            if (CanSpawnSeagul())
            {
                // Adds a 180-unit timer for the seagull; the 300 for the bottle below is in the
                // same timer-service units.
                timerService.AddTimer(GetTimerId(CollectablesType.SEAGULL), 180, true);
            }

        }

        public void SpawnVideoBottle()
        {
            if (CanSpawnVideoBottle())
            {
                timerService.AddTimer(GetTimerId(CollectablesType.VIDEO_BOTTLE), 300, true);
            }

        }



        private void OnCollectCollectable(CollectCollectableSignal.Parameter parameter)
        {
            switch (parameter.CollectablesType)
            {
                case CollectablesType.SEAGULL:
                    // Unity's integer Random.Range excludes the upper bound, so a seagull pays 1
                    // or 2 SC.
                    currencyService.AddCurrency(CurrencyType.SC, Random.Range(1, 3));
                    break;
                case CollectablesType.VIDEO_BOTTLE:
                    ProductDefinition productDefinition = productService.GetProductDefinitionById(ProductIds.LOCAL_PACKACGE_VIDEO_BOTTLE);
                    // One roll chooses among three payouts of roughly equal chance: below 0.33
                    // gives one unit of item 102, below 0.66 gives 25 of item 100, and anything
                    // higher gives 3 of item 101.
                    float value = Random.value;
                    if (value < 0.33f)
                    {
                        productDefinition.Payout = new ProductPayout
                        {
                            Item = new ProductItem
                            {
                                ItemType = ItemTypeEnum.CURRENCY,
                                ItemId = 102,
                                Amount = 1
                            }
                        };
                    }
                    else if (value < 0.66f)
                    {
                        productDefinition.Payout = new ProductPayout
                        {
                            Item = new ProductItem
                            {
                                ItemType = ItemTypeEnum.CURRENCY,
                                ItemId = 100,
                                Amount = 25
                            }
                        };
                    }
                    else
                    {
                        productDefinition.Payout = new ProductPayout
                        {
                            Item = new ProductItem
                            {
                                ItemType = ItemTypeEnum.CURRENCY,
                                ItemId = 101,
                                Amount = 3
                            }
                        };
                    }
                    // Fires after the payout is assigned, so the product carries the payout chosen
                    // by this roll.
                    buyProductSignal.Fire(productDefinition);
                    break;

            }
        }

        /// <summary>
        /// Produces ids such as CollectablesType_SEAGULL; the same string is used to add, check and
        /// match finished timers.
        /// </summary>
        private string GetTimerId(CollectablesType collectablesType)
        {
            return "CollectablesType_" + collectablesType;
        }

    }
}
