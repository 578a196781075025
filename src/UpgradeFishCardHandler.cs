/*
 * Researches a fish card when the card is below max level, holds enough collected cards and its SC
 * price is affordable. It then plays the research sound, asks FishService to upgrade the card by
 * ContentId, tracks the level and fires a true result. An unaffordable price fires a false result
 * instead.
 */
using Zenject;

namespace Briletec
{
    public class UpgradeFishCardSignal : Signal<CollectionCardVO, UpgradeFishCardSignal>
    {
    }

    public class UpgradeFishCardResultSignal : Signal<UpgradeFishCardResultSignal.Parameter, UpgradeFishCardResultSignal>
    {
        public class Parameter
        {
            public readonly bool Success;

            public Parameter(bool success)
            {
                Success = success;
            }
        }
    }

    public class UpgradeFishCardHandler
    {
        [Inject]
        private PayPriceSignal payPriceSignal;

        [Inject]
        private ProductService productService;

        [Inject]
        private FishService fishService;
        
        [Inject]
        private SoundService soundService;
        
        [Inject]
        private TrackingService trackingService;

        [Inject]
        private UpgradeFishCardResultSignal resultSignal;

        public void Execute(CollectionCardVO collectionCardVO)
        {
            if (!collectionCardVO.CanBeUpgraded)
            {
                // A card at max level or short of cards returns without firing any signal.
                return;
            }

            // The card's reused price object, filled with the SC cost for its next level at the
            // time of this call.
            var price = collectionCardVO.GetPriceForUpgrade();
            if (productService.CanAfford(price))
            {
                soundService.PlaySfx(SoundId.GP_ItemResearch);
                
                fishService.UpgradeCard(collectionCardVO.ContentId);
                // The level is read after FishService.UpgradeCard has run.
                trackingService.TrackUpgradeFish(collectionCardVO.ContentId, collectionCardVO.Level.CurrentLevel);
                resultSignal.Fire(new UpgradeFishCardResultSignal.Parameter(true));
            }
            else
            {
                resultSignal.Fire(new UpgradeFishCardResultSignal.Parameter(false));
            }

            payPriceSignal.Fire(price);
        }
    }
}
