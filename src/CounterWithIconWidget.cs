/*
 * Shows an icon with a number. SetProperties sets the count at once and, when additionalAmount is
 * positive, tweens it up to the total over one second. The Count setter reformats the text on each
 * step.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

namespace Briletec
{
    public class CounterWithIconWidget : MonoBehaviour
    {
        public Image ContentImage;
        public TextMeshProUGUI ContentAmountText;

        private Tweener tween;

        private int count;

        public int Count
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
                ContentAmountText.text = L10N.FormatNumber(count);
            }
        }

        public void SetProperties(Sprite icon, int baseAmount, int additionalAmount = 0)
        {
            // Killing an earlier tween keeps it from overwriting the new base amount.
            if (tween != null)
            {
                tween.Kill();
            }

            // A null icon keeps the current sprite.
            if (icon != null)
            {
                ContentImage.sprite = icon;
            }
            Count = baseAmount;

            if (additionalAmount > 0)
            {                
                tween = DOTween.To(() => Count, x => Count = x, baseAmount + additionalAmount, 1);
            }
        }
    }
}
