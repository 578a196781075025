/*
 * Copies the SpotId of the nearest IslandSpotView, on this object or an ancestor, once in Awake.
 */
namespace Briletec
{
    using UnityEngine;

    public class SpotBoxSlot : MonoBehaviour
    {
        public int SpotId { get; private set; }

        private void Awake()
        {
            this.SpotId = GetComponentInParent<IslandSpotView>().SpotId;
        }
    }
}
