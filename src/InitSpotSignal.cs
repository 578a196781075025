/*
 * Zenject signal with no payload; firing it is the whole message.
 */
using Zenject;

namespace Briletec {

    public class InitSpotSignal : Signal<InitSpotSignal> {
    }
}
