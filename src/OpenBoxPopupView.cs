/*
 * Reveals the cards of a gacha box one tap at a time over a 3D box scene rendered into a texture.
 * The scene is created once in Awake and kept hidden; SetProperties shows it, binds its render
 * texture to RawImage and opens card 0. Each OpenCard plays the box animation tinted by the card's
 * rarity, fills the texts and icons, and grants that card's item. Taps advance currentCard until
 * no cards are left and then close the popup, and DisableView hides the scene again.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class OpenBoxPopupView : PopupView, IPointerClickHandler
    {
        /// <summary>
        /// Created once per view and reused across showings; DisableView only deactivates it.
        /// </summary>
        private OpenBoxSceneView openBoxScene;
        private static readonly int AniBoxOpen = Animator.StringToHash("OpenBox");
        
        public RawImage RawImage;
        public Animator Animator;
        public Image ItemImage;
        public Image RarityStarsImage;
        public TextMeshProUGUI NameText;
        public TextMeshProUGUI RarityText;
        public TextMeshProUGUI ContentAmountText;
        public TextMeshProUGUI InstructionText;
        public CollectionCardProgressWidget CollectionCardProgressWidget;
        public CounterWithIconWidget CounterWithIconWidget;

        public GameObject CardsLeftContainer;

        public TextMeshProUGUI CardsLeftText;
        public Image BoxImage;

        [Inject]
        private EquipmentService equipmentService;

        [Inject]
        private FishService fishService;

        [Inject]
        private CurrencyService currencyService;

        [Inject]
        private GachaBoxService gachaBoxService;

        [Inject]
        private BoosterService boosterService;

        [Inject]
        private ProductService productService;

        private OpenBoxPopupProperties popupProperties;
        private GachaBoxVO gachaBoxVO;
        /// <summary>
        /// Index into the box's CardList of the card on screen.
        /// </summary>
        private int currentCard;
        
        private const float callDelay = 0.5f;
        /// <summary>
        /// Pending delayed widget reveal for the current card; killed at each refresh so a fast tap
        /// cannot show the previous card's widget over the next card.
        /// </summary>
        private Tween widgetCall;

        private void Awake()
        {
            viewName = PopupNameEnum.OpenBoxPopup.ToString();

            if (openBoxScene == null)
            {
                openBoxScene = prefabFactory.Create("ui", "OpenBoxScene").GetComponent<OpenBoxSceneView>();
                openBoxScene.gameObject.SetActive(false);
            }
        }

        public override void SetProperties(IPopupProperties properties)
        {
            popupProperties = (OpenBoxPopupProperties) properties;

            openBoxScene.gameObject.SetActive(true);
            RawImage.gameObject.SetActive(true);
            // RawImage displays what the scene's camera renders.
            RawImage.texture = openBoxScene.RenderTexture;

            gachaBoxVO = popupProperties.GachaBoxVO;
            BoxImage.sprite = iconFactory.CreateGachaBoxIcon(gachaBoxVO.Definition.Id);

            currentCard = 0;
            
            OpenCard();
        }

        protected override void DisableView()
        {
            if (openBoxScene != null && openBoxScene.gameObject != null)
            {
                openBoxScene.gameObject.SetActive(false);
            }
        }

        private void RefreshValues()
        {
            widgetCall?.Kill();
            widgetCall = null;
            // Rarity text and both widgets start hidden; the switch below turns the rarity text
            // back on and schedules at most one widget.
            RarityText.gameObject.SetActive(false);
            CounterWithIconWidget.gameObject.SetActive(false);
            CollectionCardProgressWidget.gameObject.SetActive(false);
            // The last card shows the continue text instead of the tap-to-open text.
            InstructionText.text = L10N.GetTextId(CardsLeft() > 0 ? "OpenBoxPopup_TapToOpen" : "OpenBoxPopup_TapToContinue");
            CardsLeftText.text = CardsLeft().ToString();
            var productItem = gachaBoxVO.CardList[currentCard];
            NameText.text = stringFactory.GetItemName(productItem.ItemType, productItem.ItemId);
            // Defaults to plus the card amount; refill currency cards overwrite it.
            ContentAmountText.text = L10N.GetTextId("Common_PlusValue", productItem.Amount);
            var item = productService.GetItemByProductItem(productItem);
            ItemImage.sprite = iconFactory.CreateItemIcon(item);
            RarityStarsImage.sprite = iconFactory.CreateRarityStarsRound(item.Rarity);

            // Item types outside these four cases get no rarity text and no widget.
            switch (productItem.ItemType)
            {
                case ItemTypeEnum.CURRENCY:
                    var currencyVO = currencyService.GetCurrency((CurrencyType)productItem.ItemId);
                    SetRarityText(currencyVO.Rarity);

                    if (productItem.Refill)
                    {
                        ContentAmountText.text = L10N.GetTextId("Common_Refill");
                    }
                    else
                    {
                        // The current amount is read here as an int, before OpenCard grants the
                        // item, so the counter starts from the pre-grant total.
                        SetCounter(iconFactory.CreateItemIcon(productItem), currencyVO.Amount, productItem.Amount);
                    }
                    break;
                case ItemTypeEnum.EQUIPMENT:
                    var equipmentVO = equipmentService.GetEquipment(productItem.ItemId);
                    SetRarityText(equipmentVO.Definition.Rarity);

                    // Upgradeable equipment shows collection card progress; other equipment shows
                    // a plain count.
                    if (equipmentVO.Definition.IsUpgradeable)
                    {
                        SetCollectionCardProgress(equipmentVO.CollectionCard, productItem.Amount);
                    }
                    else
                    {
                        SetCounter(iconFactory.CreateItemIcon(productItem), equipmentVO.Amount, productItem.Amount);
                    }
                    break;
                case ItemTypeEnum.FISH:
                    var fishVO = fishService.GetFish(productItem.ItemId);
                    SetRarityText(fishVO.Definition.Rarity);
                    SetCollectionCardProgress(fishVO.CollectionCard, productItem.Amount);
                    break;
                case ItemTypeEnum.BOOSTER:
                    SetRarityText(RarityEnum.COMMON);
                    // Boosters always show the common rarity name.
                    SetCounter(iconFactory.CreateItemIcon(productItem), boosterService.GetBoosterCount((BoosterType) productItem.ItemId), productItem.Amount);
                    break;
            }
        }

        private void SetCollectionCardProgress(ICollectionCardVO collectionCardVO, int additionalAmount)
        {
            // Both widget setters show their widget only after callDelay (0.5 s) and keep the
            // tween in widgetCall so RefreshValues can cancel it.
            widgetCall = DOVirtual.DelayedCall(callDelay, () =>
            {
                CollectionCardProgressWidget.gameObject.SetActive(true);
                CollectionCardProgressWidget.SetProperties(collectionCardVO, additionalAmount);
            });
        }

        private void SetCounter(Sprite icon, int baseAmount, int additionalAmount)
        {
            widgetCall = DOVirtual.DelayedCall(callDelay, () =>
            {
                CounterWithIconWidget.gameObject.SetActive(true);
                CounterWithIconWidget.SetProperties(icon, baseAmount, additionalAmount);
            });
        }

        private void SetRarityText(RarityEnum rarityEnum)
        {
            RarityText.gameObject.SetActive(true);
            RarityText.text = stringFactory.GetRarityName(rarityEnum);
        }

        private int CardsLeft()
        {
            // Counts cards after the current one: with CardAmount 3, card 0 leaves 2 and card 2
            // leaves 0.
            return gachaBoxVO.CardAmount - 1 - currentCard;
        }
        
        private void OpenCard()
        {
            PlayOpenBoxAnimation();
            RefreshValues();
            // The item is granted as its card is revealed, after RefreshValues has read the
            // counts.
            gachaBoxService.GrantGachaBoxItem(gachaBoxVO.CardList[currentCard]);
        }

        private void PlayOpenBoxAnimation()
        {
            var productItem = gachaBoxVO.CardList[currentCard];
            var item = productService.GetItemByProductItem(productItem);
            // The particle tint follows the rarity of the revealed item, not of the box.
            var color = GetEffectColor(item.Rarity);

            openBoxScene.PlayBoxAnimation(color);
            Animator.Play(AniBoxOpen);
        }

        public static Color GetEffectColor(RarityEnum rarity)
        {
            // Rarities outside the five cases fall through to black.
            switch (rarity)
            {
                case RarityEnum.COMMON:
                    return Color.white;
                case RarityEnum.RARE:
                    return ColorHelper.ColorFromRGBA(169, 239, 145);
                case RarityEnum.EPIC:
                    return ColorHelper.ColorFromRGBA(169, 213, 255);
                case RarityEnum.LEGENDARY:
                    return ColorHelper.ColorFromRGBA(221, 178, 243);
                case RarityEnum.SUPREME:
                    return ColorHelper.ColorFromRGBA(248, 217, 111);
            }
            
            return Color.black;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Any click on the popup advances; on the last card the click closes instead.
            if (CardsLeft() > 0) {
                currentCard++;
                OpenCard();
            } else {
                Close();
            }
        }
    }
}
