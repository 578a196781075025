/*
 * Shows the rewards from a collected ship. SetProperties casts the properties, plays the ship
 * sound, and sets the ship icon and the fish and equipment header counts. It then calls FillList,
 * which builds both lists from the one Items dictionary. Fish and equipment keys are split by item
 * type, sorted by rarity from highest to lowest, and each key gets a pooled row under its own
 * container. Pooled rows go back to the pool before every fill and when the view is disabled, so
 * reopening the popup does not keep old rows.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Briletec
{
  public class CollectShipRewardPopupView : PopupView
  {
    public GameObject RewardList;
    public GameObject FishRewardList;
    public GameObject EquipmentRewardList;
    public TMPro.TextMeshProUGUI HeaderFishText;
    public TMPro.TextMeshProUGUI HeaderEquipmentText;
    public Image ShipImage;
    public Button OkButton;

    /// <summary>
    /// Assigned in SetProperties, which is the only caller of FillList, so FillList always reads
    /// the current properties.
    /// </summary>
    private CollectShipRewardPopupProperties popupProperties;

    void Awake()
    {
      viewName = PopupNameEnum.CollectShipRewardPopup.ToString();

      OkButton.onClick.AddListener(OnOkButton);
    }

    protected override void DisableView()
    {
      ClearLists();
    }

    public override void SetProperties(IPopupProperties properties)
    {
      popupProperties = (CollectShipRewardPopupProperties)properties;
      soundService.PlaySfx(SoundId.GP_ShipSound);

      ShipImage.sprite = iconFactory.CreateShipIcon(popupProperties.ShipRewardVO.ShipId);
      HeaderFishText.text = L10N.GetTextId("CollectShipRewardPopup_HeaderFishText", popupProperties.ShipRewardVO.FishCount);
      HeaderEquipmentText.text = L10N.GetTextId("CollectShipRewardPopup_HeaderEquipmentText", popupProperties.ShipRewardVO.EquipmentCount);

      FillList();
    }

    void FillList()
    {
      ClearLists();
      // Moves the list container back to its anchored origin, so an offset left from an earlier
      // showing does not carry over into the new fill.
      RewardList.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

      // Keys whose type is neither FISH nor EQUIPMENT appear in neither list. The dictionary value
      // is the amount shown on each row.
      var fishList = popupProperties.ShipRewardVO.Items.Keys.Select(v => v).Where(v => v.ItemType == ItemTypeEnum.FISH).ToList();
      // OrderByDescending is a stable sort, so items of equal rarity keep the order in which the
      // dictionary enumerates them.
      fishList = fishList.OrderByDescending(i => i.Rarity).ToList();
      foreach (var fish in fishList)
      {
        var go = objectPool.GetPooledObject("ui", "ShipRewardListItem");
        // Passing false for worldPositionStays keeps the row's local layout under the new parent
        // instead of keeping its old world transform.
        go.transform.SetParent(FishRewardList.transform, false);
        var view = go.GetComponent<ShipRewardListItemView>();
        view.SetProperties(fish, popupProperties.ShipRewardVO.Items[fish]);
      }

      var equipmentList = popupProperties.ShipRewardVO.Items.Keys.Select(v => v).Where(v => v.ItemType == ItemTypeEnum.EQUIPMENT).ToList();
      equipmentList = equipmentList.OrderByDescending(i => i.Rarity).ToList();
      foreach (var equipment in equipmentList)
      {
        var go = objectPool.GetPooledObject("ui", "ShipRewardListItem");
        go.transform.SetParent(EquipmentRewardList.transform, false);
        var view = go.GetComponent<ShipRewardListItemView>();
        view.SetProperties(equipment, popupProperties.ShipRewardVO.Items[equipment]);
      }
    }

    /// <summary>
    /// Called at the start of each fill and from DisableView, so rows never build up across
    /// openings.
    /// </summary>
    private void ClearLists()
    {
      objectPool.ReturnAllPooledClildren(FishRewardList);
      objectPool.ReturnAllPooledClildren(EquipmentRewardList);
    }

    private void OnOkButton()
    {
      Close();
    }
  }
}
