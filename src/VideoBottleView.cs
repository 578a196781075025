/*
 * Handles taps on the video bottle collectable. The bottle always returns itself to the pool
 * first. It then fires a collect signal when a bottle video is available, or shows a red overlay
 * saying that none is available.
 */
namespace Briletec
{
    using UnityEngine;
    using Zenject;

    public class VideoBottleView : MonoBehaviour, ITouchableObject
    {
        [Inject] private ObjectPool objectPool;
        [Inject] private CollectablesService collectablesService;
        [Inject] private CollectCollectableSignal collectCollectableSignal;
        [Inject] private ShowOverlayTextSignal showOverlayTextSignal;

        public void OnTouchTap()
        {
            // Despawning first means the bottle disappears on every tap, including when no video
            // is available.
            this.DeSpawn();
            if (this.collectablesService.IsBottleVideoAvailable())
            {
                this.collectCollectableSignal.Fire(new CollectCollectableSignal.Parameter(CollectablesType.VIDEO_BOTTLE));
            }
            else
            {
                this.showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter(L10N.GetTextId("OverlayText_NoVideoAvailable"), Color.red));
            }
        }

        public void DeSpawn()
        {
            this.objectPool.ReturnPooledObject(this.gameObject);
        }

        public void OnTouchDown()
        {
        }

        public void OnTouchUp()
        {
        }
    }
}
