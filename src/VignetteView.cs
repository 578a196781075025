/*
 * Shows, hides or fades a full-screen vignette image when ShowVignetteSignal fires. Init
 * subscribes once injection is done, and OnDestroy unsubscribes. A disabled signal hides the
 * image, a zero TweenTime sets alpha at once, and otherwise alpha tweens to the new target. The
 * VignetteAlpha setter writes every value into the image colour.
 */
namespace Briletec
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;
    using Zenject;

    public class VignetteView : MonoBehaviour
    {
        public Image VignetteImage;

        [Inject]
        private ShowVignetteSignal showVignetteSignal;

        private Tween fadeTween;
        private Color vignetteColor;
        private float targetAplha;
        private float vignetteAlpha;

        private float VignetteAlpha
        {
            get { return this.vignetteAlpha; }
            set
            {
                this.vignetteAlpha = value;
                // Alpha is always applied to vignetteColor, so a colour change takes effect on the
                // next alpha write.
                this.VignetteImage.color = ColorHelper.SetAlpha(this.vignetteColor, this.vignetteAlpha);
            }
        }

        [Inject]
        private void Init()
        {
            this.showVignetteSignal.Listen(this.ShowVignette);
        }

        private void OnDestroy()
        {
            this.showVignetteSignal.Unlisten(this.ShowVignette);
        }

        public void ShowVignette(ShowVignetteSignal.VignetteProperties vignetteProperties)
        {
            this.VignetteImage.gameObject.SetActive(vignetteProperties.Enabled);

            if (vignetteProperties.Enabled)
            {
                this.vignetteColor = vignetteProperties.Color;

                // A zero tween time kills any running fade first, so the fade cannot overwrite the
                // value set instantly here.
                if (vignetteProperties.TweenTime == 0)
                {
                    if (this.fadeTween != null)
                    {
                        this.fadeTween.Kill();
                    }

                    this.targetAplha = vignetteProperties.Alpha;
                    this.VignetteAlpha = this.targetAplha;
                }
                else if (this.targetAplha != vignetteProperties.Alpha)
                {
                    if (this.fadeTween != null)
                    {
                        this.fadeTween.Kill();
                    }

                    this.targetAplha = vignetteProperties.Alpha;
                    this.fadeTween = DOTween.To(() => this.VignetteAlpha, x => this.VignetteAlpha = x, this.targetAplha, vignetteProperties.TweenTime);
                }
            }
        }
    }
}
