/*
 * A cost button with a label and an optional disabled text. SetCost sets the amount, currency,
 * icon, label and disabled string, then colours the texts. Init runs on injection and on every
 * enable, and subscribes to currency updates only while the component is active; OnDisable
 * unsubscribes. The label keeps its authored colour and the cost turns cantAffordColor when the
 * price can't be afforded. Both turn white when not interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class CostLabelButton : DefaultButton
    {
        [Inject]
        private IconFactory iconFactory;

        [Inject]
        private CurrencyUpdatedSignal currencyUpdatedSignal;

        [Inject]
        private CurrencyService currencyService;

        [SerializeField]
        private Image iconImage;

        [SerializeField]
        private TMPro.TextMeshProUGUI costText;

        [SerializeField]
        private TMPro.TextMeshProUGUI labelText;

        [SerializeField]
        private TMPro.TextMeshProUGUI disabledText;

        /// <summary>
        /// Static, so every instance shares the same disabled colour.
        /// </summary>
        private static Color disabledColor = Color.white;
        private Color cantAffordColor;
        private Color labelColor;

        private CurrencyType currencyType;
        private int value;
        private string disabledString;

        /// <summary>
        /// Zenject calls this after injection, covering the case where OnEnable ran before the
        /// signal was set.
        /// </summary>
        [Inject]
        private void Init()
        {
            cantAffordColor = ColorHelper.ColorFromHexString("#DD0000FF");
            
            if (currencyUpdatedSignal != null)
            {
                // Unlistening first keeps one subscription across the repeated calls from
                // injection and OnEnable.
                currencyUpdatedSignal.Unlisten(OnCurrencyUpdated);
                // An inactive button doesn't subscribe; OnEnable calls Init again once it becomes
                // active.
                if (isActiveAndEnabled)
                {
                    currencyUpdatedSignal.Listen(OnCurrencyUpdated);
                }
            }
        }

        protected override void Awake()
        {
            // A null sound id makes the DefaultButton press play no sound.
            ButtonSoundId = null;
            // The authored label colour is saved as the normal colour for both the label and an
            // affordable cost.
            labelColor = labelText.color;
        }

        protected override void OnEnable()
        {
            Init();
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            if (currencyUpdatedSignal != null)
            {
                currencyUpdatedSignal.Unlisten(OnCurrencyUpdated);
            }
        }

        public void SetInteractable(bool isInteractable)
        {
            interactable = isInteractable;
            // Parts are swapped for the disabled text when a disabled string was given, or back
            // when they are still hidden from an earlier one; otherwise only colours change.
            if(!string.IsNullOrEmpty(disabledString) || (isInteractable && !costText.gameObject.activeSelf))
            {
                // Example: with a disabled string set, false hides the icon, label and cost and
                // shows the disabled text. A later true restores them, even after the string was
                // cleared, because the cost is still inactive.
                iconImage.gameObject.SetActive(isInteractable);
                labelText.gameObject.SetActive(isInteractable);
                costText.gameObject.SetActive(isInteractable);
                // disabledText is optional in the prefab.
                if(disabledText != null)
                {
                    disabledText.gameObject.SetActive(!isInteractable);
                }                
            }
            UpdateTextColor();
        }

        private void OnCurrencyUpdated(CurrencyUpdatedSignal.Parameter parameter)
        {
            if (parameter.CurrencyType == currencyType)
            {
                UpdateTextColor();
            }
        }

        public void SetCost(int value, CurrencyType currencyType, string labelString = null, string disabledString = null)
        {
            this.value = value;
            this.currencyType = currencyType;
            iconImage.sprite = iconFactory.CreateCurrencyIcon(currencyType);
            costText.text = L10N.FormatNumber(value);
            SetLabel(labelString);
            SetDisabledText(disabledString);

            UpdateTextColor();
        }

        public void SetLabel(string labelString)
        {
            // Null leaves the label unchanged; an empty string still shows it, blank.
            if (labelString != null)
            {
                labelText.gameObject.SetActive(true);
                labelText.text = labelString;
            }
        }

        public void SetDisabledText(string disabledString)
        {
            this.disabledString = disabledString;
            // Null or empty sets no text but still clears the stored string, so SetInteractable
            // then only changes colours.
            if (disabledText != null && !string.IsNullOrEmpty(disabledString))
            {
                disabledText.text = disabledString;
                disabledText.color = disabledColor;
            }
        }

        private void UpdateTextColor()
        {
            // Example: interactable and affordable puts label and cost in labelColor. Unaffordable
            // turns the cost cantAffordColor. Not interactable turns both white.
            labelText.color = interactable ? labelColor : disabledColor;
            if (interactable)
            {                
                costText.color = currencyService.CanAfford(currencyType, value) ? labelColor : cantAffordColor;
            }
            else
            {
                costText.color = disabledColor;
            }
        }
    }
}
