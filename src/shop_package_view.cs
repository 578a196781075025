/*
 * Renders single shop entries. BaseShopPackageView stores a ProductDefinition and calls the
 * virtual RefreshItem, which each subclass overrides to draw one package kind: currency, free box,
 * tackle box or video. Every entry handles pointer clicks on itself. A click either fires
 * buyProductSignal at once or opens a confirmation popup carrying the definition.
 * ShopPackageOfferView stands apart from the base: it takes a ShopOfferVO and rebuilds a list of
 * pooled item rows from the gacha box summary. It buys through either its button or a click.
 * Entries with countdowns start a per-second tick when filled and stop it in DisableView.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class BaseShopPackageView : UIView
    {
        protected ProductDefinition productDefinition;

        [Inject] protected PaymentService paymentService;
        [Inject] protected BuyProductSignal buyProductSignal;

        public void SetProperties(ProductDefinition productDefinition)
        {
            // The field has to be stored before RefreshItem runs, because every override reads it.
            this.productDefinition = productDefinition;
            RefreshItem();
        }

        /// <summary>
        /// Does nothing here; a subclass that does not override it draws nothing.
        /// </summary>
        protected virtual void RefreshItem()
        {
        }
    }


    public class ShopPackageCurrencyView : BaseShopPackageView, IPointerClickHandler
    {
        public TextMeshProUGUI PackageNameText;
        public TextMeshProUGUI AmountText;
        public TextMeshProUGUI OldAmountText;
        public TextMeshProUGUI PriceText;
        public GameObject OldAmountContainer;
        public GameObject SaleBadge;
        public TextMeshProUGUI SaleBadgeText;
        public Image ContentImage;
        public Image CostImage;

        protected override void RefreshItem()
        {
            // A product icon name in the metadata wins; otherwise the icon is built from the
            // payout item.
            ContentImage.sprite = productDefinition.MetaData.ProductIcon != null ? iconFactory.CreateGenericIcon(productDefinition.MetaData.ProductIcon) : iconFactory.CreateItemIcon(productDefinition.Payout.Item);
            PackageNameText.text = stringFactory.GetProductName(productDefinition.ProductId);
            AmountText.text = L10N.FormatNumber(productDefinition.Payout.Item.Amount);

            // A real-money package shows the store's localized price string; any other package
            // shows its first in-game price entry.
            if (productDefinition.Price.RealMoneyPackage != null)
            {
                UnityEngine.Purchasing.Product product = paymentService.GetProductById(productDefinition.Price.RealMoneyPackage);
                PriceText.text = product.metadata.localizedPriceString;
            }
            else
            {
                // Only the first currency entry is shown. If the collection is empty,
                // FirstOrDefault yields a default pair whose Value is that type's default.
                PriceText.text = L10N.FormatNumber(productDefinition.Price.Currency.FirstOrDefault().Value);
                // CostImage, SaleBadge and OldAmountContainer are null-checked, so a prefab may
                // leave them unassigned.
                if (CostImage != null)
                {
                    CostImage.sprite = iconFactory.CreateCurrencyIcon(productDefinition.Price.Currency.FirstOrDefault().Key);
                }
            }

            if (SaleBadge != null)
            {
                SaleBadge.SetActive(productDefinition.MetaData.Bonus > 0);
                // Bonus is a percentage; the badge text is written even while the badge is hidden
                // at zero bonus.
                SaleBadgeText.text = L10N.GetTextId("Common_PlusPercentValue", productDefinition.MetaData.Bonus);
            }

            if (OldAmountContainer != null)
            {
                OldAmountContainer.SetActive(productDefinition.MetaData.Bonus > 0);
                // Removes the bonus from the current amount with integer division. Amount 1200 and
                // Bonus 20 give 120000 / 120 = 1000. Amount 1000 and Bonus 30 give 769, truncated
                // from 769.23. With Bonus 0 it equals Amount.
                int oldAmount = productDefinition.Payout.Item.Amount * 100 / (100 + productDefinition.MetaData.Bonus);
                OldAmountText.text = L10N.FormatNumber(oldAmount);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Real-money packages go straight to buyProductSignal with no click sound;
            // currency-priced ones play a sound and open BuyShopCurrencyPopup to confirm.
            if (productDefinition.Price.RealMoneyPackage != null)
            {
                buyProductSignal.Fire(productDefinition);
            }
            else
            {
                soundService.PlaySfx(SoundId.UI_Generic);
                openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.BuyShopCurrencyPopup, new BuyShopCurrencyPopupProperties(productDefinition)));
            }
        }
    }


    public class ShopPackageFreeBoxView : BaseShopPackageView, IPointerClickHandler
    {
        public TextMeshProUGUI PackageNameText;
        public TextMeshProUGUI PriceText;
        public Image ContentImage;
        public Image VideoIcon;
        public FreePackageNotificationBadgeWidget FreePackageNotificationBadgeWidget;

        [Inject] TimerService timerService;
        [Inject] ProductService productService;
        [Inject] ShowOverlayTextSignal showOverlayTextSignal;

        protected override void RefreshItem()
        {
            PackageNameText.text = stringFactory.GetProductName(productDefinition.ProductId);
            ContentImage.sprite = iconFactory.CreateGachaBoxIcon(productDefinition.Payout.Item.ItemId);
            // The badge widget is told which product it belongs to.
            FreePackageNotificationBadgeWidget.ProductId = productDefinition.ProductId;

            // Ticking starts on every refresh and stops only in DisableView.
            StartUpdateEverySecond();
            RefeshTimer();
        }

        protected override void DisableView()
        {
            StopUpdateEverySecond();
        }

        protected override void OnUpdateEverySecond()
        {
            RefeshTimer();
        }

        void RefeshTimer()
        {
            TimerVO timer = timerService.GetTimer(productDefinition.ProductId);
            VideoIcon.gameObject.SetActive(false);
            // Both price elements are hidden first, then exactly one of them is turned back on
            // below.
            PriceText.gameObject.SetActive(false);

            // A timer under the product id means a cooldown is running, and its remaining time is
            // shown. Without one the package is free now. It shows as a video icon when the price
            // is a video and as the Free text otherwise.
            if (timer != null)
            {
                PriceText.gameObject.SetActive(true);
                PriceText.text = timer.GetTimeLeftStringFull();
            }
            else
            {
                VideoIcon.gameObject.SetActive(productDefinition.Price.Video != null);
                PriceText.text = L10N.GetTextId("Common_Free");
                PriceText.gameObject.SetActive(productDefinition.Price.Video == null);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            TimerVO timer = timerService.GetTimer(productDefinition.ProductId);

            if (timer == null)
            {
                // Availability is checked only when no timer runs; with a timer the click just
                // reports the time left.
                if (productService.IsProductAvailable(productDefinition))
                {
                    buyProductSignal.Fire(productDefinition);
                    // Refreshing at once shows any timer the purchase created instead of waiting
                    // for the next tick.
                    RefeshTimer();
                }
                else
                {
                    soundService.PlaySfx(SoundId.UI_Locked);
                    // Unavailable products get the locked sound and a red overlay using the
                    // no-video-available text.
                    showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter(L10N.GetTextId("OverlayText_NoVideoAvailable"), Color.red));
                }
            }
            else
            {
                soundService.PlaySfx(SoundId.UI_Locked);
                showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter(L10N.GetTextId("OverlayText_ProductTimerRunning", timer.GetTimeLeftStringFull()), Color.red));
            }
        }
    }


    public class ShopPackageOfferItemView : UIView
    {
        public Image ContentImage;
        public TextMeshProUGUI ItemText;
        public TextMeshProUGUI AmountText;

        public void SetProperties(Sprite sprite, string itemText, int value)
        {
            ContentImage.sprite = sprite;
            ItemText.text = itemText;
            AmountText.text = L10N.FormatNumber(value);
        }
    }


    public class ShopPackageOfferView : UIView, IPointerClickHandler
    {
        public TextMeshProUGUI PackageNameText;
        public TextMeshProUGUI OfferTimerText;
        public TextMeshProUGUI PriceText;
        public Button BuyButton;
        public GameObject ItemList;

        [Inject] PaymentService paymentService;
        [Inject] BuyProductSignal buyProductSignal;
        [Inject] TimerService timerService;
        [Inject] GachaBoxService gachaBoxService;

        ShopOfferVO shopOfferVO;

        private void Awake()
        {
            // The button and OnPointerClick both call BuyOffer. Unity sends a click to the nearest
            // handler up the hierarchy, so a press on the button is handled by the button alone.
            BuyButton.onClick.AddListener(BuyOffer);
        }

        public void SetProperties(ShopOfferVO shopOfferVO)
        {
            this.shopOfferVO = shopOfferVO;

            PackageNameText.text = stringFactory.GetProductName(shopOfferVO.ProductDefinition.ProductId);
            UnityEngine.Purchasing.Product product = paymentService.GetProductById(shopOfferVO.ProductDefinition.Price.RealMoneyPackage);
            // The offer's price is read as a real-money package from the store metadata.
            PriceText.text = product.metadata.localizedPriceString;

            GachaBoxSummaryVO gachaBoxSummary = gachaBoxService.GetGachaBoxSummary(shopOfferVO.ProductDefinition.Payout.Item.ItemId);

            // This view is itself taken from the pool and reused, so its old item rows are
            // returned before new ones are added; otherwise rows would pile up.
            objectPool.ReturnAllPooledClildren(ItemList);

            // Rows are added in a fixed order: baits per rarity, equipment parts per rarity,
            // boosters when more than zero, then each currency.
            foreach (KeyValuePair<RarityEnum, int> x in gachaBoxSummary.Baits)
            {
                AddCurrencyItem(iconFactory.CreateItemTypeBaitIcon(x.Key), stringFactory.GetRarityName(x.Key) + "\n" + L10N.GetTextId("Common_Baits"), x.Value);
            }

            foreach (KeyValuePair<RarityEnum, int> x in gachaBoxSummary.Equipment)
            {
                AddCurrencyItem(iconFactory.CreateItemTypeEquipmentIcon(x.Key), stringFactory.GetRarityName(x.Key) + "\n" + L10N.GetTextId("Common_EquipmentParts"), x.Value);
            }

            if (gachaBoxSummary.Booster > 0)
            {
                AddCurrencyItem(iconFactory.CreateGenericIcon("ItemTypeBooster"), L10N.GetTextId("Common_Booster"), gachaBoxSummary.Booster);
            }

            foreach (KeyValuePair<CurrencyType, int> x in gachaBoxSummary.Currency)
            {
                AddCurrencyItem(iconFactory.CreateCurrencyIcon(x.Key), stringFactory.GetCurrencyName(x.Key), x.Value);
            }

            StartUpdateEverySecond();
            RefeshTimer();
        }

        void AddCurrencyItem(Sprite sprite, string itemText, int value)
        {
            GameObject go = objectPool.GetPooledObject("ui", "ShopPackageOfferItem");
            // worldPositionStays false makes the row take its local transform inside the list
            // instead of keeping its world position.
            go.transform.SetParent(ItemList.transform, false);
            ShopPackageOfferItemView shopPackageOfferItemView = go.GetComponent<ShopPackageOfferItemView>();
            shopPackageOfferItemView.SetProperties(sprite, itemText, value);
        }

        protected override void DisableView()
        {
            StopUpdateEverySecond();
        }

        protected override void OnUpdateEverySecond()
        {
            RefeshTimer();
        }

        void RefeshTimer()
        {
            TimerVO timer = timerService.GetTimer(shopOfferVO.GetTimerId());
            // Without a running timer the offer shows a dash.
            OfferTimerText.text = timer == null ? "-" : timer.GetTimeLeftStringFull();
        }

        void BuyOffer()
        {
            buyProductSignal.Fire(shopOfferVO.ProductDefinition);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            BuyOffer();
        }
    }


    public class ShopPackageTackleBoxView : BaseShopPackageView, IPointerClickHandler
    {
        public TextMeshProUGUI PackageNameText;
        public TextMeshProUGUI PriceText;
        public Image ContentImage;
        public Image CostImage;

        protected override void RefreshItem()
        {
            PackageNameText.text = stringFactory.GetProductName(productDefinition.ProductId);
            ContentImage.sprite = iconFactory.CreateGachaBoxIcon(productDefinition.Payout.Item.ItemId);
            // Shows the first currency entry's amount with ToString and its currency icon; the
            // purchase itself is confirmed in BuyShopChestPopup.
            PriceText.text = productDefinition.Price.Currency.FirstOrDefault().Value.ToString();
            CostImage.sprite = iconFactory.CreateCurrencyIcon(productDefinition.Price.Currency.FirstOrDefault().Key);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            soundService.PlaySfx(SoundId.UI_Generic);
            openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.BuyShopChestPopup, new BuyShopChestPopupProperties(productDefinition)));
        }
    }


    public class ShopPackageVideoView : BaseShopPackageView, IPointerClickHandler
    {
        public TextMeshProUGUI PackageNameText;
        public TextMeshProUGUI AmountText;
        public Image ContentImage;

        [Inject] ProductService productService;
        [Inject] ShowOverlayTextSignal showOverlayTextSignal;

        protected override void RefreshItem()
        {
            PackageNameText.text = stringFactory.GetProductName(productDefinition.ProductId);
            AmountText.text = L10N.FormatNumber(productDefinition.Payout.Item.Amount);
            ContentImage.sprite = iconFactory.CreateItemIcon(productDefinition.Payout.Item);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Only available products are bought; otherwise the click gives the same locked
            // feedback as the free box.
            if (productService.IsProductAvailable(productDefinition))
            {
                buyProductSignal.Fire(productDefinition);
            }
            else
            {
                soundService.PlaySfx(SoundId.UI_Locked);
                showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter(L10N.GetTextId("OverlayText_NoVideoAvailable"), Color.red));
            }
        }
    }
}
