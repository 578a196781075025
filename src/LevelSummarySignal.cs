/*
 * Zenject signal carrying a RetrySpot flag for listeners of the level summary.
 */
using Zenject;

namespace Briletec {

    public class LevelSummarySignal : Signal<LevelSummarySignal.Parameter, LevelSummarySignal> {

        public class Parameter {

            public readonly bool RetrySpot;

            public Parameter(bool retrySpot) {
                RetrySpot = retrySpot;
            }
        }
    }
}
