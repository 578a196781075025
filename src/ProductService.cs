/*
 * Keeps product definitions by ProductId and grants them. Valid purchase receipts from
 * PaymentService and rewarded-ad results from the ad service both resolve to a definition and go
 * through GrantPayout. GrantPayout hands the payout item to GrantProductItem, which routes each
 * item type to its owning service and plays a sound. Initialize must run before purchases or ads
 * report, since it subscribes both handlers. IsProductAvailable and CanAfford let callers check a
 * product before offering it.
 */
using System.Collections.Generic;
using UnityEngine.Purchasing.Security;
using Zenject;

namespace Briletec
{
    public class ProductService : IInitializable
    {
        [Inject] private PaymentService paymentService;
        [Inject] private IAdService adService;
        [Inject] private TimerService timerService;
        [Inject] private CurrencyService currencyService;
        [Inject] private EquipmentService equipmentService;
        [Inject] private FishService fishService;
        [Inject] private BoosterService boosterService;
        [Inject] private OpenGachaBoxSignal openGachaBoxSignal;
        [Inject] private OpenPopupSignal openPopupSignal;
        [Inject] private ProductGrantedSignal productGrantedSignal;
        [Inject] private SoundService soundService;
        [Inject] private TrackingService trackingService;

        /// <summary>
        /// Keyed by ProductId; AddProductDefinition uses the indexer, so a second definition with
        /// the same id replaces the first.
        /// </summary>
        private readonly Dictionary<string, ProductDefinition> productDefinitions = new Dictionary<string, ProductDefinition>();

        public readonly List<string> RealMoneyPackageList = new List<string>();

        /// <summary>
        /// GetProductDefinitionByVideo searches only the ids in this list, so a video product must
        /// be listed here as well as registered.
        /// </summary>
        public readonly List<string> VideoPackageList = new List<string>();

        public void Initialize()
        {
            paymentService.OnReceiveValidReceipts += OnReceiveValidReceipts;
            adService.OnAdResult += OnAdResult;
        }

        public void AddProductDefinition(ProductDefinition productDefinition)
        {
            productDefinitions[productDefinition.ProductId] = productDefinition;
        }

        public ProductDefinition GetProductDefinitionById(string productId)
        {
            ProductDefinition productDefinition;
            // TryGetValue leaves the out value null on a miss, so an unknown id returns null
            // rather than throwing.
            productDefinitions.TryGetValue(productId, out productDefinition);
            return productDefinition;
        }

        public ProductDefinition GetProductDefinitionByVideo(string videoName)
        {
            // Ids are checked in list order and the first definition whose Price.Video equals the
            // name wins.
            foreach (var productId in VideoPackageList)
            {
                var productDefinition = GetProductDefinitionById(productId);
                if (productDefinition.Price.Video == videoName)
                {
                    return productDefinition;
                }
            }
            return null;
        }

        public void OnReceiveValidReceipts(List<IPurchaseReceipt> receipts)
        {
            foreach (var receipt in receipts)
            {
                // Both lookups use the receipt's productID, so the definition must be registered
                // under the payment product's id.
                var product = paymentService.GetProductById(receipt.productID);
                var productDefinition = GetProductDefinitionById(receipt.productID);

                GrantPayout(productDefinition);

                // Confirmation comes after the grant, so if granting throws, the purchase stays
                // pending.
                paymentService.ConfirmPendingPurchase(product);
            }
        }

        void OnAdResult(AdResult result, string placementId)
        {
            var productDefinition = GetProductDefinitionByVideo(placementId);
            // Results other than Success and Failed do nothing.
            switch (result)
            {
                case AdResult.Success:
                    GrantPayout(productDefinition);
                    break;
                case AdResult.Failed:
                    // Listeners get the failure with success set to false before the alert popup
                    // opens.
                    productGrantedSignal.Fire(new ProductGrantedSignal.Parameter(productDefinition, false));
                    openPopupSignal.Fire(new OpenPopupSignal.Parameter(
                        PopupNameEnum.AlertPopup,
                        new AlertPopupProperties(L10N.GetTextId("Common_Error"), L10N.GetTextId("Error_AdFailedToLoad"))));
                    break;
            }
        }

        public void GrantPayout(ProductDefinition productDefinition)
        {
            // A definition without a payout item still reaches tracking and the granted signal
            // below.
            if (productDefinition.Payout.Item != null)
            {
                // The item-level popup is off here; the definition's metadata decides instead, and
                // its popup shows the whole definition.
                GrantProductItem(productDefinition.Payout.Item, false);
                if (productDefinition.MetaData != null && productDefinition.MetaData.ShowSuccessPopup)
                {
                    openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.PaymentSuccessPopup,
                        new PaymentSuccessPopupProperties(productDefinition)));
                }
            }

            trackingService.TrackBuyProduct(productDefinition.ProductId);
            productGrantedSignal.Fire(new ProductGrantedSignal.Parameter(productDefinition, true));
        }

        public IItem GetItemByProductItem(ProductItem productItem)
        {
            // ItemId is read per type: as a currency, booster or environment enum value, or as a
            // plain fish or equipment id. Gacha boxes and any other type return null.
            switch (productItem.ItemType)
            {
                case ItemTypeEnum.CURRENCY:
                    return currencyService.GetCurrency((CurrencyType) productItem.ItemId);
                case ItemTypeEnum.BOOSTER:
                    return boosterService.GetBooster((BoosterType) productItem.ItemId);
                case ItemTypeEnum.FISH:
                    return fishService.GetFish(productItem.ItemId);
                case ItemTypeEnum.EQUIPMENT:
                    return equipmentService.GetEquipment(productItem.ItemId);
                case ItemTypeEnum.EQUIPMENT_SET:
                    return equipmentService.GetEquipmentSetForEnvironment((EnvironmentCategoryEnum) productItem.ItemId);
            }
            return null;
        }

        public void GrantProductItem(ProductItem productItem, bool showSuccessPopup)
        {
            switch (productItem.ItemType)
            {
                case ItemTypeEnum.CURRENCY:
                    var currencyType = (CurrencyType) productItem.ItemId;
                    // Refill fills the currency and ignores Amount.
                    if (productItem.Refill)
                    {
                        currencyService.FillCurrency(currencyType);
                    }
                    else
                    {
                        currencyService.AddCurrency(currencyType, productItem.Amount);
                    }
                    // Soft and hard currency have their own sounds; any other currency uses the
                    // common rarity sound.
                    switch (currencyType)
                    {
                        case CurrencyType.SC:
                            soundService.PlaySfx(SoundId.GP_SoftCurrency);
                            break;
                        case CurrencyType.HC:
                            soundService.PlaySfx(SoundId.GP_HardCurrency);
                            break;
                        default:
                            soundService.PlaySfx(SoundId.GP_RarityLong_COMMON);
                            break;
                    }

                    break;
                case ItemTypeEnum.BOOSTER:
                    boosterService.AddBooster((BoosterType) productItem.ItemId, productItem.Amount);
                    soundService.PlaySfx(SoundId.GP_RarityLong_COMMON);
                    break;
                case ItemTypeEnum.FISH:
                    fishService.CollectCard(productItem.ItemId, productItem.Amount);
                    // The sound follows the fish's rarity and is picked after the cards are added.
                    soundService.PlaySfx(SoundId.GetRarityLongSfx(fishService.GetFish(productItem.ItemId).Rarity));
                    break;
                case ItemTypeEnum.EQUIPMENT:
                    GrantEquipmentItem(productItem);
                    soundService.PlaySfx(SoundId.GetRarityLongSfx(equipmentService.GetEquipment(productItem.ItemId).Rarity));
                    break;
                case ItemTypeEnum.EQUIPMENT_SET:
                    equipmentService.UnlockEquipmentSet((EnvironmentCategoryEnum) productItem.ItemId);
                    soundService.PlaySfx(SoundId.GP_RarityLong_EPIC);
                    break;
                case ItemTypeEnum.GACHA_BOX:
                    // Gacha boxes never show the payment popup, whatever the caller passed; only
                    // the box-opening signal fires.
                    showSuccessPopup = false;
                    openGachaBoxSignal.Fire(new OpenGachaBoxSignal.Parameter(productItem.ItemId));
                    break;
            }

            // An item type not matched above is not granted, but the popup still shows if it was
            // asked for.
            if (showSuccessPopup)
            {
                openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.PaymentSuccessPopup,
                    new PaymentSuccessPopupProperties(productItem)));
            }
        }

        private void GrantEquipmentItem(ProductItem productItem)
        {
            var equipmentVo = equipmentService.GetEquipment(productItem.ItemId);
            // Upgradeable equipment is granted as cards; other equipment changes its owned count
            // by Amount.
            if (equipmentVo.Definition.IsUpgradeable)
            {
                equipmentService.CollectCard(productItem.ItemId, productItem.Amount);
            }
            else
            {
                equipmentService.ChangeEquipmentAmount(productItem.ItemId, productItem.Amount);
            }
        }

        public bool IsProductAvailable(string productId)
        {
            // An unknown id gives a null definition, which the other overload turns into false.
            return IsProductAvailable(GetProductDefinitionById(productId));
        }

        public bool IsProductAvailable(ProductDefinition productDefinition)
        {
            if (productDefinition == null)
            {
                return false;
            }

            // Each part of the price that is set must be usable; checks run in order and the first
            // failure returns false.
            if (!string.IsNullOrEmpty(productDefinition.Price.RealMoneyPackage))
            {
                if (paymentService.GetProductById(productDefinition.Price.RealMoneyPackage) == null)
                {
                    return false;
                }
            }

            // Only null skips this check, so an empty name still asks the ad service.
            if (productDefinition.Price.Video != null)
            {
                if (!adService.IsRewardedVideoAvalible(productDefinition.Price.Video))
                {
                    return false;
                }
            }

            if (productDefinition.Price.Time > 0)
            {
                // A timed product stays unavailable while a timer with its ProductId exists.
                if (timerService.HasTimer(productDefinition.ProductId))
                {
                    return false;
                }
            }

            return true;
        }

        public bool CanAfford(ProductPrice price)
        {
            // Only currency costs are checked; real money, video and time are handled by
            // IsProductAvailable.
            var enoughCurrency = currencyService.CanAfford(price.Currency);
            return enoughCurrency;
        }
    }
}
