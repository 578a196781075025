/*
 * Fades a full-screen image in or out when FullscreenFadeSignal fires. Each signal activates the
 * image and starts a Fade coroutine. Once per frame, that coroutine writes the current alpha to
 * the image and steps it toward the target. A fade out hides the image when it finishes. The image
 * starts hidden, and the listener lives from Awake to OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Zenject;

namespace Briletec
{
    public class FaderView : MonoBehaviour
    {
        public enum FadeDirection
        {
            In,
            Out
        }

        public Image FadeImage;

        [Inject]
        FullscreenFadeSignal fullscreenFadeSignal;

        void Awake()
        {
            fullscreenFadeSignal.Listen(OnFullscreenFade);
            FadeImage.gameObject.SetActive(false);
        }

        void OnDestroy()
        {
            fullscreenFadeSignal.Unlisten(OnFullscreenFade);
        }

        void OnFullscreenFade(FullscreenFadeSignal.Parameter parameter)
        {
            FadeImage.gameObject.SetActive(true);
            StartCoroutine(Fade(parameter.FadeDirection, parameter.Speed));
        }

        IEnumerator Fade(FadeDirection fadeDirection, float speed)
        {
            // A fade out runs alpha from 1 down to 0, and a fade in runs it from 0 up to 1.
            float alpha = fadeDirection == FadeDirection.Out ? 1 : 0;
            float fadeEndValue = fadeDirection == FadeDirection.Out ? 0 : 1;
            if (fadeDirection == FadeDirection.Out)
            {
                // The loop exits only once alpha has gone below 0, so the last drawn frame has
                // alpha at or just above 0 before the image is hidden.
                while (alpha >= fadeEndValue)
                {
                    SetColorImage(ref alpha, fadeDirection, speed);
                    yield return null;
                }
                FadeImage.gameObject.SetActive(false);
            }
            else
            {
                FadeImage.gameObject.SetActive(true);
                while (alpha <= fadeEndValue)
                {
                    SetColorImage(ref alpha, fadeDirection, speed);
                    yield return null;
                }
            }
        }

        void SetColorImage(ref float alpha, FadeDirection fadeDirection, float speed)
        {
            FadeImage.color = new Color(FadeImage.color.r, FadeImage.color.g, FadeImage.color.b, alpha);
            // speed acts as the fade duration in seconds. With speed 0.5, alpha moves by deltaTime
            // * 2 each frame, so a full fade takes about half a second.
            alpha += Time.deltaTime * (1.0f / speed) * (fadeDirection == FadeDirection.Out ? -1 : 1);
        }
    }
}
