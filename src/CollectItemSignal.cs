/*
 * Zenject signal that ItemComponent.Collect fires, passing the collected component itself to
 * listeners.
 */
using Zenject;

namespace Briletec {

    public class CollectItemSignal : Signal<ItemComponent, CollectItemSignal> {
    }
}
