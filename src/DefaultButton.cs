/*
 * Button that scales to 1.07 over 0.2 s on press and plays ButtonSoundId when interactable, then
 * scales back to 1 on release. A null or empty ButtonSoundId silences the press.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class DefaultButton : Button
    {
        [Inject]
        private SoundService soundService;

        public string ButtonSoundId = SoundId.UI_Generic;

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);

            if (interactable)
            {
                transform.DOScale(Vector3.one * 1.07f, 0.2f);

                if (!string.IsNullOrEmpty(ButtonSoundId))
                {
                    soundService.PlaySfx(ButtonSoundId);
                }
            }            
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);

            // Scales back even when not interactable, undoing any scale left by an earlier press.
            transform.DOScale(Vector3.one, 0.2f);
        }
    }
}
