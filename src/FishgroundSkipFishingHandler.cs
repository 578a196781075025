/*
 * Ends a fishing trip early for an HC price computed from the minutes left on the fishground's
 * timer. Only a FISHING fishground with an existing timer is handled. If the price is affordable,
 * the timer is deleted, the state moves to COLLECT_REWARD and the collect signal fires, so the
 * reward is generated at once. The price signal fires in every handled case.
 */
using System.Collections.Generic;
using Zenject;

namespace Briletec
{
    public class FishgroundSkipFishingHandler
    {
        [Inject]
        private PayPriceSignal payPriceSignal;
        [Inject]
        private ProductService productService;
        [Inject]
        private TimerService timerService;
        [Inject]
        private SpotService spotService;
        [Inject]
        private SoundService soundService;
        [Inject]
        private TrackingService trackingService;
        [Inject]
        private FishgroundCollectShipSignal fishgroundCollectShipSignal;

        public void Execute(FishgroundVO fishgroundVO)
        {
            if (fishgroundVO.FishgroundState != FishgroundStateEnum.FISHING)
            {
                return;
            }

            // If no timer exists, nothing changes and no price is fired.
            TimerVO timerVO = timerService.GetTimer(fishgroundVO.TimerId);
            if (timerVO == null)
            {
                return;
            }

            // The time left is passed as fractional minutes: 90 seconds left gives 1.5.
            int skipFishgroundHCCost = spotService.GetSkipHcCostFishground((float) timerVO.GetTimeLeft().TotalMinutes);
            ProductPrice price = new ProductPrice
            {
                Currency = new Dictionary<CurrencyType, int>()
                {
                    {CurrencyType.HC, skipFishgroundHCCost}
                }
            };
        
            if (productService.CanAfford(price))
            {
                // The state must be COLLECT_REWARD before the collect signal fires, because the
                // collect handler ignores every other state.
                timerService.DeleteTimer(fishgroundVO.TimerId);
                fishgroundVO.FishgroundState = FishgroundStateEnum.COLLECT_REWARD;
                fishgroundCollectShipSignal.Fire(fishgroundVO);
                
                trackingService.TrackSkipFishing(skipFishgroundHCCost);
            }

            // Fired even when unaffordable; PayPriceHandler then opens the out-of-currency popup
            // instead of removing currency.
            payPriceSignal.Fire(price);
        }
    }
}
