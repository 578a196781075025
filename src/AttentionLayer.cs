/*
 * Shows a sprite and a particle effect for a set number of turns, then fades them out when the
 * count runs out. Writing VisibleForTurns clamps the value at zero and calls CheckVisibility,
 * which acts only on a change of state, so the decrement in OnTurnEnded hides the layer once the
 * count reaches zero. Showing fades the sprite's alpha from 0 to 1 over GridConstants.TURNLENGTH
 * and plays the particles. Hiding fades alpha to 0, then disables the sprite, and stops the
 * particles after a TURNLENGTH delay.
 */
using DG.Tweening;
using UnityEngine;

namespace Briletec
{
    public class AttentionLayer : MonoBehaviour
    {
        [SerializeField]
        private SpriteRenderer sprite = null;

        [SerializeField]
        private ParticleSystem ps = null;

        /// <summary>
        /// Holds the last state applied by ShowLayer or HideLayer. CheckVisibility compares against
        /// it, so a count change from 3 to 2 does not restart the fade.
        /// </summary>
        private bool isVisible = false;
        private int visibleForTurns = 0;
        public int VisibleForTurns
        {
            get
            {
                return visibleForTurns;
            }
            set
            {
                // Example: with the count at 0, a further OnTurnEnded writes -1, which becomes 0;
                // isVisible is already false, so nothing is triggered.
                visibleForTurns = Mathf.Max(value, 0);
                CheckVisibility();
            }
        }

        /// <summary>
        /// An empty sequence used only as a timer for the delayed particle stop; killing it cancels
        /// that stop.
        /// </summary>
        private Sequence scaleTween;

        private void Awake()
        {
            // Replaces any inspector-assigned renderer with the one on this object, then hides it
            // until a count is set.
            sprite = GetComponent<SpriteRenderer>();
            if (sprite != null)
            {
                sprite.enabled = false;
            }

            if (ps != null)
            {
                ps.Stop();
            }
        }

        private void OnEnable()
        {
            // Re-applies state from the count alone, ignoring isVisible, so re-enabling restarts
            // the matching fade.
            if (visibleForTurns == 0)
            {
                HideLayer();
            }
            else
            {
                ShowLayer();
            }
        }

        public void OnTurnEnded()
        {
            VisibleForTurns--;
        }

        private void CheckVisibility()
        {
            if (isVisible && visibleForTurns == 0)
            {
                HideLayer();
            }
            else if (!isVisible && visibleForTurns > 0)
            {
                ShowLayer();
            }
        }

        private void ShowLayer()
        {
            isVisible = true;
            if (ps != null)
            {
                FadeInParticle();
            }
            if (sprite != null)
            {
                FadeInSprite();
            }
        }

        private void HideLayer()
        {
            isVisible = false;
            if (ps != null)
            {
                FadeOutParticle();
            }
            if (sprite != null)
            {
                FadeOutSprite();
            }
        }

        private void KillScaleTween()
        {
            if (scaleTween != null)
            {
                scaleTween.Kill();
                scaleTween = null;
            }
        }

        private void FadeInParticle()
        {
            // Cancels a pending delayed Stop, which would otherwise halt the particles that are
            // just starting.
            KillScaleTween();
            ps.Play();
        }

        private void FadeOutParticle()
        {
            KillScaleTween();

            scaleTween = DOTween.Sequence()
                .PrependInterval(GridConstants.TURNLENGTH)
                .OnComplete(() =>
                {
                    if (ps != null)
                    {
                        ps.Stop();
                    }
                });
        }

        private void FadeInSprite()
        {
            // Kills a running fade-out first, because its completion callback would disable the
            // sprite in the middle of the fade-in.
            sprite.material.DOKill();
            sprite.enabled = true;
            var mat = sprite.material.color;
            mat.a = 0f;
            sprite.material.color = mat;
            mat.a = 1f;
            sprite.material.DOColor(mat, GridConstants.TURNLENGTH);
        }

        private void FadeOutSprite()
        {
            var mat = sprite.material.color;
            mat.a = 1f;
            sprite.material.color = mat;
            mat.a = 0f;
            sprite.material.DOColor(mat, GridConstants.TURNLENGTH)
                .OnComplete(() =>
                {
                    sprite.enabled = false;
                });
        }

        private void OnDestroy()
        {
            if (sprite != null)
            {
                sprite.material.DOKill();
            }
        }
    }
}
