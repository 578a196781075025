/*
 * Zenject signal whose payload is the ILevelItem that was revealed.
 */
using Zenject;


namespace Briletec {

    public class LevelItemRevealedSignal : Signal<ILevelItem, LevelItemRevealedSignal> {
    }
}
