/*
 * Upgrades a ship when it is below max level and its price is affordable: it plays the ship sound,
 * calls UpgradeShip, tracks the level and fires a true result. A ship at max level or an
 * unaffordable price fires a false result.
 */
using Zenject;

namespace Briletec
{
    public class UpgradeShipSignal : Signal<ShipVO, UpgradeShipSignal>
    {
    }

    public class UpgradeShipResultSignal : Signal<UpgradeShipResultSignal.Parameter, UpgradeShipResultSignal>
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

    public class UpgradeShipHandler
    {
        [Inject]
        private PayPriceSignal payPriceSignal;

        [Inject]
        private ProductService productService;
        
        [Inject]
        private SoundService soundService;

        [Inject]
        private TrackingService trackingService;

        [Inject]
        private UpgradeShipResultSignal resultSignal;

        public void Execute(ShipVO shipVO)
        {
            // Unlike the card handlers, a max-level ship still gets a false result signal, but
            // this returns before any price is fired.
            if (shipVO.Level.IsMaxLevel)
            {
                resultSignal.Fire(new UpgradeShipResultSignal.Parameter(false));
                return;
            }

            var price = shipVO.GetPriceForUpgrade();
            if (productService.CanAfford(price))
            {
                soundService.PlaySfx(SoundId.GP_ShipSound);
                shipVO.UpgradeShip();
                // The level is read after UpgradeShip has run.
                trackingService.TrackUpgradeShip(shipVO.Id, shipVO.Level.CurrentLevel);
                resultSignal.Fire(new UpgradeShipResultSignal.Parameter(true));
            }
            else
            {
                resultSignal.Fire(new UpgradeShipResultSignal.Parameter(false));
            }

            payPriceSignal.Fire(price);
        }
    }
}
