/*
 * Sends a ship to a free fishground and ignores fishgrounds in any other state. It plays the ship
 * sound and starts the fishground's timer for the requested duration. It then stores the ship id
 * and duration on the fishground and marks it FISHING. Finally it counts the send on the parent
 * spot, on timed quests and in tracking.
 */
using Zenject;

namespace Briletec
{
    public class FishgroundSendShipHandler
    {
        [Inject]
        private TimerService timerService;
        [Inject]
        private SpotService spotService;
        [Inject]
        private TimedQuestObserverService timedQuestObserverService;
        [Inject]
        private SoundService soundService;
        [Inject]
        private TrackingService trackingService;

        public void Execute(FishgroundSendShipSignal.Parameter parameter)
        {
            FishgroundVO fishgroundVO = parameter.FishgroundVO;
            if (fishgroundVO.FishgroundState != FishgroundStateEnum.FREE)
            {
                return;
            }

            soundService.PlaySfx(SoundId.GP_ShipSound);

            timerService.AddTimer(fishgroundVO.TimerId, parameter.TimeInSeconds, false);
            fishgroundVO.ShipId = parameter.ShipVO.Id;
            // The collect time is kept because the reward generated at collection scales with it,
            // also when the timer is skipped.
            fishgroundVO.CollectTimeInSeconds = parameter.TimeInSeconds;
            fishgroundVO.FishgroundState = FishgroundStateEnum.FISHING;

            spotService.GetSpot(fishgroundVO.ParentSpotId).CountShipSend();

            timedQuestObserverService.OnShipSend();

            trackingService.TrackShipSend(fishgroundVO.ParentSpotId);
        }
    }
}
