namespace Briletec
{
    using UnityEngine;

    public class VideoBottleSlot : MonoBehaviour
    {
        public int SpotId { get; private set; }

        private void Awake()
        {
            // Read in Awake, so the slot must sit under an IslandSpotView whose SpotId is already
            // set in the scene.
            this.SpotId = this.GetComponentInParent<IslandSpotView>().SpotId;
        }
    }
}
