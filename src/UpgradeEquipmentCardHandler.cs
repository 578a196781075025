/*
 * Upgrades an equipment card when it is below max level, has enough collected cards and its SC
 * price is affordable. On success it plays a sound, asks EquipmentService to upgrade the card by
 * ContentId, tracks the level and fires a true result. An unaffordable price fires a false result
 * instead.
 */
using Zenject;

namespace Briletec
{
    public class UpgradeEquipmentCardSignal : Signal<CollectionCardVO, UpgradeEquipmentCardSignal>
    {
    }

    public class UpgradeEquipmentCardResultSignal : Signal<UpgradeEquipmentCardResultSignal.Parameter, UpgradeEquipmentCardResultSignal>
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

    public class UpgradeEquipmentCardHandler
    {
        [Inject]
        private PayPriceSignal payPriceSignal;

        [Inject]
        private ProductService productService;

        [Inject]
        private EquipmentService equipmentService;

        [Inject]
        private SoundService soundService;

        [Inject]
        private TrackingService trackingService;

        [Inject]
        private UpgradeEquipmentCardResultSignal resultSignal;

        public void Execute(CollectionCardVO collectionCardVO)
        {
            // A card that cannot be upgraded returns here with no result signal and no price
            // signal.
            if (!collectionCardVO.CanBeUpgraded)
            {
                return;
            }

            // This is the card's shared ProductPrice, holding only the SC cost for the next level.
            var price = collectionCardVO.GetPriceForUpgrade();
            if (productService.CanAfford(price))
            {
                soundService.PlaySfx(SoundId.GP_ItemUpgrade);
                
                equipmentService.UpgradeCard(collectionCardVO.ContentId);
                // The level is read after UpgradeCard has run.
                trackingService.TrackUpgradeEquipment(collectionCardVO.ContentId, collectionCardVO.Level.CurrentLevel);
                this.resultSignal.Fire(new UpgradeEquipmentCardResultSignal.Parameter(true));
            }
            else
            {
                this.resultSignal.Fire(new UpgradeEquipmentCardResultSignal.Parameter(false));
            }

            this.payPriceSignal.Fire(price);
        }
    }
}
