/*
 * Zenject signal that GameplayModel.CollectLevelItem fires with each level item after its effect
 * has been applied.
 */
using Zenject;

namespace Briletec {

    public class LevelItemCollectedSignal : Signal<ILevelItem, LevelItemCollectedSignal> {
    }
}
