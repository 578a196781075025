/*
 * A button showing a price with a currency icon, whose text turns red when the currency service
 * says the cost can't be afforded. SetCost stores the amount and currency and sets the icon, text
 * and colour. While enabled, the button listens for currency updates and recolours only for its
 * own currency.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class CostButton : Button
    {
        [Inject]
        private IconFactory iconFactory;

        [Inject]
        private CurrencyUpdatedSignal currencyUpdatedSignal;

        [Inject]
        private CurrencyService currencyService;

        private Image iconImage;
        private TMPro.TextMeshProUGUI costText;

        private CurrencyType currencyType;
        private int value;

        protected override void Awake()
        {
            // Index 1 takes the second Image in hierarchy order, so the first one found is
            // skipped.
            iconImage = GetComponentsInChildren<Image>()[1];
            costText = GetComponentInChildren<TMPro.TextMeshProUGUI>();
        }

        protected override void OnEnable()
        {
            // Skipped while the signal is still null; a later SetCost subscribes through OnEnable.
            if (currencyUpdatedSignal != null)
            {
                // Unlistening before listening keeps a single subscription when OnEnable runs more
                // than once.
                currencyUpdatedSignal.Unlisten(OnCurrencyUpdated);
                currencyUpdatedSignal.Listen(OnCurrencyUpdated);
            }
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

        private void OnCurrencyUpdated(CurrencyUpdatedSignal.Parameter parameter)
        {
            if (parameter.CurrencyType == currencyType)
            {
                SetTextColor();
            }
        }

        public void SetCost(int value, CurrencyType currencyType)
        {
            this.value = value;
            this.currencyType = currencyType;
            iconImage.sprite = iconFactory.CreateCurrencyIcon(currencyType);
            costText.text = L10N.FormatNumber(value);
            SetTextColor();
            // Subscribes now, so the listener is in place after SetCost even if the signal was
            // null at enable time.
            OnEnable();
        }

        private void SetTextColor()
        {
            costText.color = currencyService.CanAfford(currencyType, value) ? Color.white : Color.red;
        }
    }
}
