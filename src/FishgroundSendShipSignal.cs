/*
 * Zenject signal asking to send a ship to a fishground. Its readonly Parameter holds the
 * fishground, the ship and the fishing time in seconds, which FishgroundSendShipHandler uses both
 * as the timer length and as the stored collect time.
 */
using Zenject;

namespace Briletec
{
    public class FishgroundSendShipSignal : Signal<FishgroundSendShipSignal.Parameter, FishgroundSendShipSignal>
    {
        public class Parameter
        {
            public readonly FishgroundVO FishgroundVO;
            public readonly ShipVO ShipVO;
            public readonly int TimeInSeconds;

            public Parameter(FishgroundVO fishgroundVO, ShipVO shipVO, int timeInSeconds)
            {
                FishgroundVO = fishgroundVO;
                ShipVO = shipVO;
                TimeInSeconds = timeInSeconds;
            }
        }
    }
}
