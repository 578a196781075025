/*
 * Zenject signal that ends a level; EndLevelHandler.Execute switches on the LevelEndReason it
 * carries.
 */
using Zenject;

namespace Briletec {

    public class EndLevelSignal : Signal<EndLevelSignal.Parameter, EndLevelSignal> {

        public class Parameter {

            public readonly LevelEndReason LevelEndReason;

            public Parameter(LevelEndReason levelEndReason) {
                LevelEndReason = levelEndReason;
            }
        }
    }
}
