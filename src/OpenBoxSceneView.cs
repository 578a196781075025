/*
 * Owns the 3D scene camera that renders the box-opening animation into a screen-sized render
 * texture shown by the open-box popup, and tints the opening particles before each play.
 */
using DG.Tweening;
using UnityEngine;

namespace Briletec
{
    public class OpenBoxSceneView : MonoBehaviour
    {
        public Camera Camera;
        public Animator Animator;

        private static readonly int AniBoxOpen = Animator.StringToHash("OpenBoxOpen");
        public ParticleSystem OpenEffect;

        public RenderTexture RenderTexture { get; private set; }

        private void Awake()
        {
            InitRenderTexture();
        }

        private void InitRenderTexture()
        {
            // Sized to the screen at Awake with a 24-bit depth buffer and no mipmaps.
            RenderTexture = new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32)
            {
                autoGenerateMips = false,
                useMipMap = false
            };

            Camera.targetTexture = RenderTexture;
        }

        private void OnDestroy()
        {
            // The camera is detached only if it still targets this texture; the texture is then
            // released and destroyed.
            if (Camera != null && Camera.targetTexture == RenderTexture)
            {
                Camera.targetTexture = null;
            }

            if (RenderTexture != null)
            {
                RenderTexture.Release();
                Destroy(RenderTexture);
                RenderTexture = null;
            }
        }
        
        public void PlayBoxAnimation(Color effectColor)
        {
            var main = OpenEffect.main;
            // startColor is a struct, so the edited gradient has to be assigned back to take
            // effect.
            var gradient = main.startColor;
            gradient.mode = ParticleSystemGradientMode.Color;
            gradient.color = effectColor;
            main.startColor = gradient;
            Animator.Play(AniBoxOpen);
        }
    }
}
