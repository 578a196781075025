/*
 * Shows one fish with its card progress and record size, plus its current values beside the values
 * the next level would give, and an SC-priced research button. SetProperties opens the currency
 * overlay and sets the fixed name, icon, stars and rarity text. RefreshInfo then draws everything
 * tied to the card level. This view subscribes to no update signal; after firing
 * UpgradeFishCardSignal it calls RefreshInfo itself.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
  public class FishInfoPopupProperties : IPopupProperties
  {
    public readonly FishVO FishVO;

    public FishInfoPopupProperties(FishVO fishVO)
    {
      FishVO = fishVO;
    }
  }

  public class FishInfoPopupView : PopupView
  {
    public CollectionCardProgressWidget CollectionCardProgressWidget;
    public TMPro.TextMeshProUGUI NameText;
    public Image RarityStarsImage;
    public Image FishImage;
    public TMPro.TextMeshProUGUI RarityText;
    public Image RecordSizeImage;
    public TMPro.TextMeshProUGUI RecordValueText;
    public TMPro.TextMeshProUGUI ScValue;
    public TMPro.TextMeshProUGUI XpValue;
    public Image MaxSizeImage;
    public GameObject NewValuesContainer;
    public TMPro.TextMeshProUGUI NewScValue;
    public TMPro.TextMeshProUGUI NewXpValue;
    public Image NewMaxSizeImage;
    public Button CloseButton;
    public CostLabelButton UpgradeCostLabelButton;

    [Inject]
    private UpgradeFishCardSignal upgradeFishCardSignal;

    private FishInfoPopupProperties popupProperties;

    void Awake()
    {
      viewName = PopupNameEnum.FishInfoPopup.ToString();

      CloseButton.onClick.AddListener(Close);
      UpgradeCostLabelButton.onClick.AddListener(OnUpgradeButton);
    }

    public override void SetProperties(IPopupProperties properties)
    {
      openOverlaySignal.Fire(new OpenOverlaySignal.Parameter(OverlayNameEnum.CurrencyOverlay));
      popupProperties = (FishInfoPopupProperties)properties;

      var fish = popupProperties.FishVO;
      NameText.text = stringFactory.GetItemName(fish, false);
      FishImage.sprite = iconFactory.CreateItemIcon(fish);
      RarityStarsImage.sprite = iconFactory.CreateRarityStarsRound(fish.Rarity);
      RarityText.text = stringFactory.GetRarityName(fish.Rarity);

      RefreshInfo();
    }

    private void RefreshInfo()
    {
      var fish = popupProperties.FishVO;

      CollectionCardProgressWidget.SetProperties(fish.CollectionCard, 0);

      UpgradeCostLabelButton.SetCost(fish.CollectionCard.ScCostForNextLevel, CurrencyType.SC, L10N.GetTextId("Common_Research"), null);
      // At max level the disabled text replaces the research label. CanBeUpgraded alone decides
      // whether the button can be pressed.
      if (fish.CollectionCard.Level.IsMaxLevel)
      {
        UpgradeCostLabelButton.SetDisabledText(L10N.GetTextId("Common_MaxLevel"));
      }
      UpgradeCostLabelButton.SetInteractable(fish.CollectionCard.CanBeUpgraded);

      RecordSizeImage.sprite = iconFactory.CreateFishSizeCategoryIcon(fish.RecordSizeCategory);
      RecordValueText.text = stringFactory.GetFishSizeString(fish.RecordSize);

      // The SC, XP and max-size values are computed for the current level here and for NextLevel
      // below, so the two columns show the gain.
      ScValue.text = L10N.FormatNumber(fish.GetAvarageScValue(fish.CollectionCard.Level.CurrentLevel));
      XpValue.text = L10N.FormatNumber(fish.GetAvarageXpGain(fish.CollectionCard.Level.CurrentLevel));
      MaxSizeImage.sprite = iconFactory.CreateFishSizeCategoryIcon(fish.GetMaxSizeCategory(fish.CollectionCard.Level.CurrentLevel));

      // At max level the next-level values are still written, but their container is hidden.
      NewValuesContainer.SetActive(!fish.CollectionCard.Level.IsMaxLevel);
      NewScValue.text = L10N.FormatNumber(fish.GetAvarageScValue(fish.CollectionCard.Level.NextLevel));
      NewXpValue.text = L10N.FormatNumber(fish.GetAvarageXpGain(fish.CollectionCard.Level.NextLevel));
      NewMaxSizeImage.sprite = iconFactory.CreateFishSizeCategoryIcon(fish.GetMaxSizeCategory(fish.CollectionCard.Level.NextLevel));
    }

    private void OnUpgradeButton()
    {
      upgradeFishCardSignal.Fire(popupProperties.FishVO.CollectionCard);
      // The redraw shows the new level only if the signal's handlers have applied the upgrade by
      // the time Fire returns.
      RefreshInfo();
    }
  }
}
