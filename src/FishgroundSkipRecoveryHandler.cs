/*
 * Ends a fishground's recovery early for an HC price computed from the minutes left on its timer,
 * the same way as skipping fishing. Only a RECOVERING fishground with an existing timer is
 * handled. When affordable, the purchase sound plays and the timer is finished. The price signal
 * fires in every handled case.
 */
using System.Collections.Generic;
using Zenject;

namespace Briletec
{
    public class FishgroundSkipRecoveryHandler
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

        public void Execute(FishgroundVO fishgroundVO)
        {
            if (fishgroundVO.FishgroundState != FishgroundStateEnum.RECOVERING)
            {
                return;
            }

            TimerVO timerVO = timerService.GetTimer(fishgroundVO.TimerId);
            if (timerVO == null)
            {
                return;
            }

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
                soundService.PlaySfx(SoundId.UI_Purchase);
                // Unlike skipping fishing, the timer is finished rather than deleted, and no
                // fishground state is set here.
                timerService.FinishTimer(fishgroundVO.TimerId);
                
                trackingService.TrackSkipFishgroundRecover(skipFishgroundHCCost);
            }

            // Fired even when unaffordable, so PayPriceHandler can open the out-of-currency popup.
            payPriceSignal.Fire(price);
        }
    }
}
