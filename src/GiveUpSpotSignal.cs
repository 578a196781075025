/*
 * Zenject signal to give up the current spot; EndLevelHandler fires it with RetrySpot always set
 * to true.
 */
using Zenject;

namespace Briletec {

public class GiveUpSpotSignal : Signal<GiveUpSpotSignal.Parameter, GiveUpSpotSignal> {

    public class Parameter {

        public readonly bool RetrySpot;

        public Parameter(bool retrySpot) {
            RetrySpot = retrySpot;
        }
    }
}
}
