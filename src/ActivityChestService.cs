/*
 * Counts successful catches toward a chest reward and grants the chest when it is collected.
 * InitDefinitions reads the target and reward box from BalancingValues and subscribes to catch
 * results, so it must run before catches are processed. Only the counter is saved; the target and
 * reward are rebuilt on each start.
 */
using System;
using Briletec.Persistence;


namespace Briletec
{
    public class ActivityChestService : PersistentModel<ActivityChestServicePO>
    {
        [Zenject.InjectAttribute]
        private CatchFishResultSignal catchFishResultSignal;

        [Zenject.InjectAttribute]
        private ActivityChestCounterUpdatedSignal activityChestCounterUpdatedSignal;

        [Zenject.InjectAttribute]
        private ProductService productService;

        [Zenject.InjectAttribute]
        private PlayerService playerService;

        [Zenject.InjectAttribute]
        private TrackingService trackingService;

        public int ActivityChestCounter;
        public int AmountForReward;
        public ProductItem Reward;

        public void InitDefinitions()
        {
            AmountForReward = BalancingValues.ACTIVITY_CHEST_TARGET;

            Reward = new ProductItem
            {
                ItemType = ItemTypeEnum.GACHA_BOX,
                ItemId = BalancingValues.ACTIVITY_CHEST_REWARD_BOX
            };

            catchFishResultSignal.Listen(OnCatchFishResult);

        }

        private void OnCatchFishResult(CatchFishResultSignal.CatchFishResultVO catchFishResultVO)
        {
            // Players below level 2 make no progress; this is checked before the success flag.
            if (playerService.IsBelowLevel2())
            {
                return;
            }

            if (!catchFishResultVO.Success)
            {
                return;
            }

            // The counter is capped at the target. With a target of 10, an eleventh catch leaves
            // it at 10 but still saves and fires the update.
            ActivityChestCounter = Math.Min(ActivityChestCounter + 1, AmountForReward);
            PersistModel();
            activityChestCounterUpdatedSignal.Fire();
        }


        public  bool IsReadyToCollect()
        {
            return ActivityChestCounter >= AmountForReward;
        }

        public void CollectReward()
        {
            if (IsReadyToCollect())
            {
                // Resets the counter before granting the box, then saves and notifies so listeners
                // see zero.
                ActivityChestCounter = 0;
                productService.GrantProductItem(Reward,true);
                PersistModel();
                activityChestCounterUpdatedSignal.Fire();
                trackingService.TrackCollectActivityChest();
            }

        }

        public override void FillFromPO(ActivityChestServicePO po)
        {
            ActivityChestCounter = po.ActivityChestCounter;
        }

        public override ActivityChestServicePO GetPO()
        {
            ActivityChestServicePO po = new ActivityChestServicePO
            {
                ActivityChestCounter = ActivityChestCounter
            };
            return po;
        }
    }
}
