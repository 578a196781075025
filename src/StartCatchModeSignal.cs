/*
 * Zenject signal that starts catch mode for the FishLevelItem it carries.
 */
using Zenject;

namespace Briletec {

    public class StartCatchModeSignal : Signal<FishLevelItem, StartCatchModeSignal> {
    }
}
