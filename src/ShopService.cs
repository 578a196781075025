/*
 * Manages the shop's package id lists and a rotating, time-limited offer. Each running offer is
 * backed by a TimerService timer named TIMER_ID plus the offer id. When any timer finishes, or a
 * product matching an offer is granted, RefreshOffers stops offers whose timer is gone and starts
 * a new one if none remain. Young accounts get the starter package until it has been bought; after
 * that, offers are drawn at random from a pool, skipping the one that ended last. InitDefinitions
 * must run before any refresh, because RefreshOffers indexes ShopOfferDefinitons directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Briletec;
using Briletec.Persistence;
using UnityEngine;
using Zenject;
using Random = UnityEngine.Random;

namespace Briletec
{
    /// <summary>
    /// One definition object per offer. The same instance is added to RunningShopOffers and removed
    /// from it, so List.Remove matches it by reference.
    /// </summary>
    public class ShopOfferVO
    {
        public ShopOfferId OfferId;
        public int RuntimeInSeconds;
        public ProductDefinition ProductDefinition;

        public static readonly string TIMER_ID = "ShopOfferTimer_";

        public string GetTimerId()
        {
            // The enum name is appended, e.g. BaitPackage gives ShopOfferTimer_BaitPackage;
            // RefreshOffers looks up this id to decide whether the offer is still running.
            return TIMER_ID + OfferId;
        }
    }

    public class ShopService : PersistentModel<ShopServicePO>, IInitializable
    {
        // Injections.
        [Inject] private ProductService productService;
        [Inject] private ProductGrantedSignal productGrantedSignal;
        [Inject] private TimerService timerService;
        [Inject] private TimerFinishedSignal timerFinishedSignal;
        [Inject] private TimedShopOffersUpdatedSignal timedShopOffersUpdatedSignal;
        [Inject] private PlayerService playerService;
        [Inject] private SpecialEventsService specialEventsService;

        /// <summary>
        /// Only MarkUserAsPayUser and FillFromPO set this value.
        /// </summary>
        public bool IsPayUser { get; private set; }

        // Definitions.
        public readonly List<string> FreeProducts = new List<string>();
        /// <summary>
        /// InitShopPackages fills these package lists; calling it a second time would append
        /// duplicate ids.
        /// </summary>
        public readonly List<string> ShopPackageFreeList = new List<string>();
        public readonly List<string> ShopPackageHcList = new List<string>();
        public readonly List<string> ShopPackageScList = new List<string>();
        public readonly List<string> ShopPackageTackleBoxList = new List<string>();
        /// <summary>
        /// InitShopOffers fills this map; RefreshOffers and FillFromPO both look offers up in it.
        /// </summary>
        public readonly Dictionary<ShopOfferId, ShopOfferVO> ShopOfferDefinitons = new Dictionary<ShopOfferId, ShopOfferVO>();
        /// <summary>
        /// StarterPackage is not in the pool, so it only starts through the account-age branch of
        /// RefreshOffers.
        /// </summary>
        public readonly List<ShopOfferId> RandomShopOfferPool = new List<ShopOfferId>(); 

        // State.
        public List<ShopOfferVO> RunningShopOffers = new List<ShopOfferVO>();
        /// <summary>
        /// Purchase count per product id. It is persisted as SkuPO pairs and checked to see whether
        /// the starter package has been bought.
        /// </summary>
        private Dictionary<string, int> productHistory = new Dictionary<string, int>();
        /// <summary>
        /// Id of the offer that stopped most recently, excluded from the next random pick. It is
        /// not persisted, so after a reload it holds the enum's default value.
        /// </summary>
        private ShopOfferId lastOffer;

        /// <summary>
        /// Both handlers end in RefreshOffers, so offers rotate without being polled.
        /// </summary>
        public void Initialize()
        {
            timerFinishedSignal.Listen(OnTimerFinished);
            productGrantedSignal.Listen(OnProductGranted);
        }

        private void OnProductGranted(ProductGrantedSignal.Parameter parameter)
        {
            // Failed purchases change nothing.
            if (parameter.Success)
            {
                DictionaryHelper.CountToDictionary(productHistory, parameter.ProductDefinition.ProductId, 1);
                // The purchase is saved before offer handling, so it is stored even when no offer
                // matches.
                PersistModel();

                // Buying an offer's product ends that offer at once instead of waiting for its
                // timer, and RefreshOffers then starts a replacement.
                var offer = RunningShopOffers.Find(o => o.ProductDefinition.ProductId == parameter.ProductDefinition.ProductId);
                if (offer != null)
                {
                    StopOffer(offer);
                    RefreshOffers();
                }
            }
        }

        private int GetProductBuyCount(string productId)
        {
            int count = 0;
            // On a miss, TryGetValue sets count to 0, so unknown products report zero purchases.
            productHistory.TryGetValue(productId, out count);
            return count;
        }


        /// <summary>
        /// Needs productService ready, because InitShopOffers resolves product definitions through
        /// it.
        /// </summary>
        public void InitDefinitions()
        {
            InitShopPackages();
            InitShopOffers();
        }

        private void InitShopPackages()
        {
            // Free
            ShopPackageFreeList.Add(ProductIds.LOCAL_PACKAGE_TIMER_BOX_SMALL);
            ShopPackageFreeList.Add(ProductIds.LOCAL_PACKAGE_TIMER_BOX_BIG);
            ShopPackageFreeList.Add(ProductIds.LOCAL_PACKACGE_VIDEO_HC);

            // Package Tacklebox
            ShopPackageTackleBoxList.Add(ProductIds.LOCAL_PACKAGE_TACKLE_BOX_EQUIPMENT_SMALL);
            ShopPackageTackleBoxList.Add(ProductIds.LOCAL_PACKAGE_TACKLE_BOX_EQUIPMENT_MEDIUM);
            ShopPackageTackleBoxList.Add(ProductIds.LOCAL_PACKAGE_TACKLE_BOX_EQUIPMENT_BIG);
            ShopPackageTackleBoxList.Add(ProductIds.LOCAL_PACKAGE_TACKLE_BOX_CONSUMABLES_SMALL);
            ShopPackageTackleBoxList.Add(ProductIds.LOCAL_PACKAGE_TACKLE_BOX_CONSUMABLES_MEDIUM);
            ShopPackageTackleBoxList.Add(ProductIds.LOCAL_PACKAGE_TACKLE_BOX_CONSUMABLES_BIG);

            // HC packages
            ShopPackageHcList.Add(ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_1);
            ShopPackageHcList.Add(ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_2);
            ShopPackageHcList.Add(ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_3);
            ShopPackageHcList.Add(ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_4);
            ShopPackageHcList.Add(ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_5);
            ShopPackageHcList.Add(ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_6);

            // SC packages
            ShopPackageScList.Add(ProductIds.LOCAL_PACKAGE_SC_1);
            ShopPackageScList.Add(ProductIds.LOCAL_PACKAGE_SC_2);
            ShopPackageScList.Add(ProductIds.LOCAL_PACKAGE_SC_3);

            // Only the two timer boxes count for FreeOffersAvailable; the video package is in the
            // free package list but not in this one.
            FreeProducts.Add(ProductIds.LOCAL_PACKAGE_TIMER_BOX_SMALL);
            FreeProducts.Add(ProductIds.LOCAL_PACKAGE_TIMER_BOX_BIG);
        }

        public List<string> GetShopPackageHcList()
        {
            // While a prime-time event runs, returns that event's bonus-suffixed ids; otherwise
            // returns the shared list itself, so a caller that changes the result changes the
            // definitions.
            ISpecialEventVO specialEventVO = specialEventsService.GetRunningEvent(SpecialEventType.PrimeTime);
            PrimeTimeEventVO primeTimeEventVO = specialEventVO as PrimeTimeEventVO;

            if (primeTimeEventVO != null)
            {
                return primeTimeEventVO.GetHcPackages();
            }

            return ShopPackageHcList;
        }

        
        private void InitShopOffers()
        {
            // 2 * 24 * 3600 = 172800 seconds; RefreshOffers also uses this runtime as the
            // account-age window for offering the starter package.
            ShopOfferDefinitons[ShopOfferId.StarterPackage] = new ShopOfferVO
            {
                OfferId = ShopOfferId.StarterPackage,
                RuntimeInSeconds = 2 * 24 * 3600,
                ProductDefinition = productService.GetProductDefinitionById(ProductIds.REAL_MONEY_PACKAGE_LIMITEDOFFER_1)
            };

            ShopOfferDefinitons[ShopOfferId.BaitPackage] = new ShopOfferVO
            {
                OfferId = ShopOfferId.BaitPackage,
                RuntimeInSeconds = 12 * 3600,
                ProductDefinition = productService.GetProductDefinitionById(ProductIds.REAL_MONEY_PACKAGE_LIMITEDOFFER_2)
            };

            ShopOfferDefinitons[ShopOfferId.EquipmentPackageSmall] = new ShopOfferVO
            {
                OfferId = ShopOfferId.EquipmentPackageSmall,
                RuntimeInSeconds = 24 * 3600,
                ProductDefinition = productService.GetProductDefinitionById(ProductIds.REAL_MONEY_PACKAGE_LIMITEDOFFER_3)
            };

            ShopOfferDefinitons[ShopOfferId.EquipmentPackageBig] = new ShopOfferVO
            {
                OfferId = ShopOfferId.EquipmentPackageBig,
                RuntimeInSeconds = 24 * 3600,
                ProductDefinition = productService.GetProductDefinitionById(ProductIds.REAL_MONEY_PACKAGE_LIMITEDOFFER_4)
            };

            RandomShopOfferPool.Add(ShopOfferId.BaitPackage);
            RandomShopOfferPool.Add(ShopOfferId.EquipmentPackageSmall);
            RandomShopOfferPool.Add(ShopOfferId.EquipmentPackageBig);
        }

        public int FreeOffersAvailable()
        {
            // Counts the entries of FreeProducts that the product service reports as available
            // right now.
            return FreeProducts.Count(p => productService.IsProductAvailable(p));
        }

        private void OnTimerFinished(TimerVO timerVO)
        {
            // Only timers whose id contains the package timer id fire the update signal, but every
            // finished timer leads to RefreshOffers, which covers offer timers.
            if (timerVO.TimerId.Contains(ProductIds.LOCAL_PACKAGE_TIMER_ID))
            {
                timedShopOffersUpdatedSignal.Fire();
            }

            RefreshOffers();
        }

        public void CollectTimedProduct(ProductDefinition productDefinition)
        {
            // Starts a timer named by the product id that lasts the product's time price, then
            // tells listeners the timed offers changed.
            timerService.AddTimer(productDefinition.ProductId, productDefinition.Price.Time);
            timedShopOffersUpdatedSignal.Fire();
        }

        private void RefreshOffers()
        {
            // Iterates over a copy because StopOffer removes entries from RunningShopOffers.
            var offersToRemove = new List<ShopOfferVO>(RunningShopOffers);
            foreach (var shopOfferVO in offersToRemove)
            {
                var timerVO = timerService.GetTimer(shopOfferVO.GetTimerId());
                // An offer whose timer no longer exists is stopped, which also records it as
                // lastOffer.
                if (timerVO == null)
                {
                    StopOffer(shopOfferVO);
                }
            }

            // For example, an account 100000 seconds old is still inside the 172800-second starter
            // window.
            var accountAge = playerService.GetAccountAge().TotalSeconds;
            var starterOfferRuntime = ShopOfferDefinitons[ShopOfferId.StarterPackage].RuntimeInSeconds;

            if (accountAge <= starterOfferRuntime)
            {
                // A new offer starts only when none is running, so at most one offer is started at
                // a time.
                if (RunningShopOffers.Count == 0)
                {                    
                    // Inside the window, the starter package is offered until it has been bought
                    // once; after that, the random pool is used.
                    if (GetProductBuyCount(ProductIds.REAL_MONEY_PACKAGE_LIMITEDOFFER_1) == 0) 
                    {
                        StartOffer(ShopOfferDefinitons[ShopOfferId.StarterPackage]);
                    } 
                    else
                    {
                        StartRandomOfferFromPool(lastOffer);
                    }
                }
            }
            else if (RunningShopOffers.Count == 0)
            {
                StartRandomOfferFromPool(lastOffer);
            }
        }

        private void StartRandomOfferFromPool(ShopOfferId lastOfferId)
        {
            // The pool is copied before lastOfferId is removed, so the pool itself stays intact.
            // Remove does nothing when the id is not in the pool, e.g. StarterPackage.
            List<ShopOfferId> offersToChooseFrom = new List<ShopOfferId>(RandomShopOfferPool);
            offersToChooseFrom.Remove(lastOfferId);
            // The int overload of Random.Range excludes the upper bound. With three pool entries
            // and one removed, the index is 0 or 1.
            int randomOfferIndex = Random.Range(0, offersToChooseFrom.Count);
            ShopOfferVO shopOfferVO = ShopOfferDefinitons[offersToChooseFrom[randomOfferIndex]];
            StartOffer(shopOfferVO);
        }

        private void StartOffer(ShopOfferVO shopOfferVO)
        {
            // Offers restored by FillFromPO skip this method, so they keep their existing timer
            // instead of restarting the full runtime.
            RunningShopOffers.Add(shopOfferVO);
            timerService.AddTimer(shopOfferVO.GetTimerId(), shopOfferVO.RuntimeInSeconds);
            timedShopOffersUpdatedSignal.Fire();
            PersistModel();
        }

        private void StopOffer(ShopOfferVO shopOfferVO)
        {
            // Recording the id here lets StartRandomOfferFromPool avoid repeating this offer next.
            lastOffer = shopOfferVO.OfferId;

            RunningShopOffers.Remove(shopOfferVO);
            timerService.DeleteTimer(shopOfferVO.GetTimerId());
            timedShopOffersUpdatedSignal.Fire();
            PersistModel();
        }

        public void MarkUserAsPayUser()
        {
            IsPayUser = true;
            PersistModel();
        }

        /// <summary>
        /// Only offer ids are stored; the remaining time of an offer is not part of this object.
        /// </summary>
        public override ShopServicePO GetPO()
        {
            ShopServicePO po = new ShopServicePO();

            foreach (var runningShopOfferVO in RunningShopOffers)
            {
                po.RunningOffers.Add((int)runningShopOfferVO.OfferId);
            }

            foreach (var productId in productHistory)
            {
                po.Products.Add(new SkuPO(productId.Key, productId.Value));   
            }

            po.IsPayUser = IsPayUser;
            return po;
        }


        public override void FillWithDefaults()
        {
            // With no saved state, this starts the starter package or a random offer at once,
            // depending on account age.
            RefreshOffers();
        }

        public override void FillFromPO(ShopServicePO po)
        {
            foreach (var runningOffer in po.RunningOffers)
            {
                ShopOfferVO offer;
                // Ids missing from ShopOfferDefinitons leave offer null and are skipped.
                ShopOfferDefinitons.TryGetValue((ShopOfferId) runningOffer, out offer);
                if (offer != null)
                {
                    RunningShopOffers.Add(offer);
                }
            }

            foreach (var productPair in po.Products)
            {
                // Uses the indexer, so if an id appears twice the last count wins.
                productHistory[productPair.Id] = productPair.C;
            }

            IsPayUser = po.IsPayUser;
            // Offers restored without a live timer are stopped here, and a new one starts if none
            // remain.
            RefreshOffers();
        }
    }
}
