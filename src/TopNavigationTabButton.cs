/*
 * Top navigation tab that scales the selected tab to 1.1, instantly or over 0.2 s, and colours its
 * label black when selected and white otherwise.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Briletec
{
    public class TopNavigationTabButton : TabButton
    {
        public TextMeshProUGUI LabelText;

        protected override void Awake()
        {
            // Replaces any label assigned in the inspector with the first child text found.
            LabelText = GetComponentInChildren<TextMeshProUGUI>();
        }

        public override void SetTabSelected(bool tabSelected, bool instant = false)
        {
            base.SetTabSelected(tabSelected, instant);
            // Reads interactable, which the base call just set to !tabSelected: a selected tab
            // gets 1.1, an unselected one 1.
            Vector3 newScale = interactable ? Vector3.one * 1f : Vector3.one * 1.1f;
            if (instant)
            {
                transform.localScale = newScale;
            }
            else
            {
                transform.DOScale(newScale, 0.2f);
            }
            if (LabelText != null)
            {
                LabelText.color = tabSelected ? Color.black : Color.white;
            }
        }
    }
}
