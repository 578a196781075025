/*
 * Shows a card's level, a collected/cost counter and a progress bar, and swaps to upgrade sprites
 * once the card can level up. SetProperties kills earlier tweens, sets all values and, when
 * addForPreview is positive, tweens the bar and the count toward the previewed total over one
 * second. The Count setter rewrites the counter on each tween step. At max level the bar and the
 * counter are hidden.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class CollectionCardProgressWidget : MonoBehaviour
    {
        public TextMeshProUGUI LevelText;
        public TextMeshProUGUI ProgressText;
        public Slider ProgressBar;
        public Image LevelIcon;

        [Inject]
        private IconFactory iconFactory;

        private Tweener barTween;
        private Tweener countTween;
        private int maxCount;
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
                UpdateProgressText();
            }
        }

        public void SetProperties(ICollectionCardVO collectionCardVO, int addForPreview = 0)
        {
            // Killing running tweens first stops a previous preview from overwriting the values
            // set below.
            if(barTween != null)
            {
                barTween.Kill();
            }
            if (countTween != null)
            {
                countTween.Kill();
            }

            if (LevelText)
            {
                LevelText.text = L10N.FormatNumber(collectionCardVO.Level.CurrentLevel);
                // Level 0 hides the level text.
                LevelText.gameObject.SetActive(collectionCardVO.Level.CurrentLevel > 0);
            }

            count = collectionCardVO.CollectedCards;
            maxCount = collectionCardVO.CardCostForNextLevel;

            UpdateProgressText();

            ProgressText.gameObject.SetActive(!collectionCardVO.Level.IsMaxLevel);
            FillProgressbar(collectionCardVO);
            SetProgressbarColor(collectionCardVO, addForPreview);

            if (addForPreview > 0)
            {
                // The bar target is clamped to maxValue but the count is not. With 8 of 10
                // collected and 5 previewed, the bar stops at 10 while the text counts up to
                // 13/10.
                float newValue = Mathf.Min(collectionCardVO.CollectedCards + addForPreview, ProgressBar.maxValue);
                barTween = DOTween.To(() => ProgressBar.value, x => ProgressBar.value = x, newValue, 1);

                int newCount = collectionCardVO.CollectedCards + addForPreview;
                // Goes through the Count property so each tween update refreshes the progress
                // text.
                countTween = DOTween.To(() => Count, x => Count = x, newCount, 1);
            }
        }

        private void UpdateProgressText()
        {
            if (ProgressText)
            {
                ProgressText.text = L10N.GetTextId("Common_CounterWithMax", count, maxCount);
            }
        }

        private void FillProgressbar(ICollectionCardVO collectionCardVO)
        {
            ProgressBar.minValue = 0f;
            ProgressBar.maxValue = collectionCardVO.CardCostForNextLevel;
            ProgressBar.value = collectionCardVO.CollectedCards;
            ProgressBar.gameObject.SetActive(!collectionCardVO.Level.IsMaxLevel);
        }

        private void SetProgressbarColor(ICollectionCardVO collectionCardVO, int addForPreview)
        {
            // Example: cost 10, collected 7, preview 3 gives 10 >= 10, so the upgrade sprites are
            // used. At max level the upgrade sprites are never used.
            bool canLevelUp = !collectionCardVO.Level.IsMaxLevel && collectionCardVO.CollectedCards + addForPreview >= collectionCardVO.CardCostForNextLevel;


            if (LevelIcon != null)
            {
                LevelIcon.sprite = canLevelUp ? iconFactory.CreateGenericIcon("Icon_Level_Upgrade") : iconFactory.CreateGenericIcon("Icon_Level");
            }

            // The bar's fillRect must carry an Image component.
            ProgressBar.fillRect.GetComponent<Image>().sprite = canLevelUp ?
                iconFactory.CreateGenericIcon("Progressbar_Upgrade_XP_Green") : iconFactory.CreateGenericIcon("Progressbar_Upgrade_XP_Blue");
        }
    }
}
