/*
 * Zenject signal carrying IsPause, where true pauses the catch fight and false resumes it.
 */
using Zenject;

namespace Briletec {

    public class PauseCatchFightSignal : Signal<PauseCatchFightSignal.Parameter, PauseCatchFightSignal> {

        public class Parameter {

            public readonly bool IsPause;

            public Parameter(bool isPause) {
                IsPause = isPause;
            }
        }
    }
}
