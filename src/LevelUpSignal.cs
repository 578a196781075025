/*
 * Parameterless Zenject signal; LevelUpHandler reads the level from the player service instead.
 */
using Zenject;

namespace Briletec
{
    public class LevelUpSignal : Signal<LevelUpSignal>
    {
    }
}
