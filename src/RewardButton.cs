/*
 * A reward slot button with three states. In Open it isn't clickable and shows an overlay hint
 * when tapped, RewardPending makes it clickable, and Complete hides the background, icon and
 * amount and shows a completion icon. The SetReward overloads set the icon and amount text from a
 * sprite and number, an item, or a product item. SetStatus then decides what is visible.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class RewardButton : DefaultButton
    {
        public Image ButtonImage;
        public Image RewardIcon;
        public Image CompleteIcon;
        public GameObject AmountTextContainer;
        public TextMeshProUGUI AmountText;

        [Inject]
        private IconFactory iconFactory;

        [Inject] 
        private ShowOverlayTextSignal showOverlayTextSignal;

        private Status currentStatus;

        public enum Status
        {
            Open,
            RewardPending,
            Complete
        }

        protected override void Awake()
        {
            base.Awake();
            // The press plays no sound.
            ButtonSoundId = null;
            AmountTextContainer.SetActive(false);
        }

        public void SetReward(Sprite sprite, int amount = 0)
        {
            // Zero or negative amounts pass null, which hides the amount container.
            SetAmountText(amount > 0 ? amount.ToString() : null);
            RewardIcon.sprite = sprite;
            RewardIcon.preserveAspect = true;
        }

        public void SetReward(IItem item)
        {
            SetAmountText(null);
            RewardIcon.sprite = iconFactory.CreateItemIcon(item);
            RewardIcon.preserveAspect = true;
        }

        public void SetReward(ProductItem productItem)
        {
            // Gacha boxes get no amount text.
            SetAmountText(productItem.ItemType != ItemTypeEnum.GACHA_BOX ? L10N.GetTextId("Common_Amount", productItem.Amount) : null);
            RewardIcon.sprite = iconFactory.CreateItemIcon(productItem);
            RewardIcon.preserveAspect = true;
        }

        private void SetAmountText(string text)
        {
            AmountTextContainer.SetActive(!string.IsNullOrEmpty(text));
            AmountText.text = text;
        }

        public void SetStatus(Status status)
        {
            currentStatus = status;

            interactable = currentStatus == Status.RewardPending;
            ButtonImage.enabled = currentStatus != Status.Complete;
            RewardIcon.gameObject.SetActive(currentStatus != Status.Complete);
            // Hidden when there is no amount text. SetAmountText turns the container on again, so
            // SetReward must come before SetStatus for Complete to stay hidden.
            AmountTextContainer.SetActive(!string.IsNullOrEmpty(AmountText.text) && currentStatus != Status.Complete);
            CompleteIcon.gameObject.SetActive(currentStatus == Status.Complete);
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            // Open leaves the button non-interactable, yet the click still reaches this override
            // and shows the hint. The base click then does nothing, because the button isn't
            // interactable.
            if (currentStatus == Status.Open)
            {
                showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter(L10N.GetTextId("OverlayText_RewadButton_Disabled"), Color.red));
            }

            base.OnPointerClick(eventData);
        }
    }
}
