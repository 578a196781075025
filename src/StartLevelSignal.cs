/*
 * Zenject signal that starts a level from the GeneratedLevel it carries.
 */
using Zenject;

namespace Briletec {

    public class StartLevelSignal : Signal<GeneratedLevel, StartLevelSignal> {
    }
}
