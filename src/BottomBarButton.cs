/*
 * A tab button for the bottom bar that plays the generic UI sound on press. On selection it shows
 * its background image and tints its icon white, or light grey (193, 193, 193) when not selected.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class BottomBarButton : TabButton
    {
        [Inject]
        SoundService soundService;

        private Image buttonImage;
        private Image iconImage;

        protected override void Awake()
        {
            // Indexes follow the hierarchy order of GetComponentsInChildren, which includes an
            // Image on this object itself. Fewer than two Images throws IndexOutOfRangeException.
            buttonImage = GetComponentsInChildren<Image>()[0];
            iconImage = GetComponentsInChildren<Image>()[1];
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            soundService.PlaySfx(SoundId.UI_Generic);
        }

        public override void SetTabSelected(bool tabSelected, bool instant = false)
        {
            base.SetTabSelected(tabSelected, instant);
            buttonImage.enabled = tabSelected;
            iconImage.color = tabSelected ? Color.white : ColorHelper.ColorFromRGBA(193, 193, 193, 255);
        }
    }
}
