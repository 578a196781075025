/*
 * Handles taps on the box shown at a spot. If the box can be collected, the tap marks it collected
 * on the spot data, returns the box to the pool and fires a signal to open the spot's gacha box.
 * Otherwise the tap plays the locked sound and shows a red hint. WorldMapView sets its properties
 * each time it takes the box from the pool.
 */
namespace Briletec
{
    using UnityEngine;
    using Zenject;

    public class SpotBoxView : MonoBehaviour, ITouchableObject
    {
        [Inject] private ObjectPool objectPool;
        [Inject] private OpenGachaBoxSignal openGachaBoxSignal;
        [Inject] private ShowOverlayTextSignal showOverlayTextSignal;
        [Inject] private SoundService soundService;

        private SpotVO spotVO;
        private bool canBeCollected;

        public void SetProperties(SpotVO spotVO, bool canBeCollected)
        {
            this.spotVO = spotVO;
            this.canBeCollected = canBeCollected;
        }

        public void OnTouchTap()
        {
            if (this.canBeCollected == true)
            {
                this.spotVO.CollectBox();
                this.objectPool.ReturnPooledObject(this.gameObject);
                // spotVO stays set after the box returns to the pool, so the box id can still be
                // read for the signal.
                this.openGachaBoxSignal.Fire(new OpenGachaBoxSignal.Parameter(this.spotVO.Definition.BoxBeforeUnlock));
            }
            else
            {
                this.soundService.PlaySfx(SoundId.UI_Locked);
                this.showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter(L10N.GetTextId("OverlayText_CatchBossfishToOpen"), Color.red));
            }
        }

        public void OnTouchDown()
        {
        }

        public void OnTouchUp()
        {
        }
    }
}
