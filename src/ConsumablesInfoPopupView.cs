/*
 * Shows a read-only info popup for one consumable equipment item. The properties class carries the
 * EquipmentVO, and SetProperties fills the name, icon, rarity stars, amount, description and stat
 * list from it in a single pass. No update signal is watched, so the view keeps the values it had
 * when it opened.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletec
{
  public class ConsumablesInfoPopupPropoerties : IPopupProperties
  {
    public readonly EquipmentVO EquipmentVO;

    public ConsumablesInfoPopupPropoerties(EquipmentVO equipmentVO)
    {
      EquipmentVO = equipmentVO;
    }
  }

  public class ConsumablesInfoPopupView : PopupView
  {
    public TMPro.TextMeshProUGUI NameText;
    public Image RarityStarsImage;
    public Image ItemImage;
    public TMPro.TextMeshProUGUI AmountText;
    public TMPro.TextMeshProUGUI DescriptionText;
    public ConsumableStatListWidget ConsumableStatListWidget;
    public Button CloseButton;

    private ConsumablesInfoPopupPropoerties popupProperties;

    void Awake()
    {
      viewName = PopupNameEnum.ConsumablesInfoPopup.ToString();

      CloseButton.onClick.AddListener(Close);
    }

    public override void SetProperties(IPopupProperties properties)
    {
      popupProperties = (ConsumablesInfoPopupPropoerties)properties;

      var equipment = popupProperties.EquipmentVO;

      NameText.text = stringFactory.GetItemName(equipment, true);
      ItemImage.sprite = iconFactory.CreateItemIcon(equipment);
      RarityStarsImage.sprite = iconFactory.CreateRarityStarsRound(equipment.Rarity);
      AmountText.text = stringFactory.GetEquipmentAmountString(equipment, true);
      DescriptionText.text = stringFactory.GetEquipmentDescription(equipment);
      // Stats go through a widget that is given the row prefab name, rather than through a text
      // field like the other values.
      ConsumableStatListWidget.SetProperties(equipment, true, "ConsumablesInfoPopupStatListItem");
    }
  }
}
