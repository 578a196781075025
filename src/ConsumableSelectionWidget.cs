/*
 * Shows the usable consumables of one equipment type for an equipment set, and writes the chosen
 * one back into the set's Consumables. SetProperties subscribes to equipment updates and builds
 * the list. Every update rebuilds the whole list, and DisableView unsubscribes and returns the
 * rows to the pool. Boss-fish and catch-of-the-day baits are locked with a message when they
 * cannot work in the active spot. If the current choice becomes locked, the selection falls back
 * to the default bait. The info button, or a click on the info area, opens a popup for the current
 * choice.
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
  public class ConsumableSelectionWidget : UIView, IPointerClickHandler
  {
    public GameObject ListContainer;
    public TextMeshProUGUI NameText;
    public TextMeshProUGUI RarityText;
    public ConsumableStatListWidget ConsumableStatListWidget;
    public Button InfoButton;
    public GameObject InfoArea;

    [Inject]
    private EquipmentService equipmentService;

    [Inject]
    private EquipmentUpdatedSignal equipmentUpdatedSignal;

    [Inject]
    private TimedQuestService timedQuestService;

    [Inject]
    private SpotService spotService;

    [Inject]
    private GameplayModel gameplayModel;

    private EquipmentSetVO equipmentSetVO;
    private EquipmentTypeEnum equipmentType;

    void Awake()
    {
      InfoButton.onClick.AddListener(OnInfoButton);
    }

    public void SetProperties(EquipmentSetVO equipmentSetVO, EquipmentTypeEnum equipmentType)
    {
      // This subscription is paired with the Unlisten in DisableView; without that, a hidden
      // widget would keep rebuilding on equipment updates.
      equipmentUpdatedSignal.Listen(OnEquipmentUpdated);

      this.equipmentSetVO = equipmentSetVO;
      this.equipmentType = equipmentType;
      equipmentService.CheckConsumables(equipmentSetVO);

      FillList();
    }

    protected override void DisableView()
    {
      equipmentUpdatedSignal.Unlisten(OnEquipmentUpdated);

      ClearList();
    }

    private void OnEquipmentUpdated(EquipmentVO equipmentVO)
    {
      FillList();
    }

    private void FillList()
    {
      // Clearing first detaches the OnSelected handlers and returns pooled rows, so a rebuild does
      // not stack duplicate rows or handlers.
      ClearList();

      // normal items
      List<EquipmentVO> consumableListVo = equipmentService.GetUsableEquipmentList(equipmentType, equipmentSetVO.EnvironmentCategory);
      EquipmentVO selectedItem = equipmentSetVO.GetConsumableVO(equipmentType);
      foreach (EquipmentVO equipmentVO in consumableListVo)
      {
        var listItemGo = objectPool.GetPooledObject("ui", "ConsumableSelectionListItem");
        listItemGo.transform.SetParent(ListContainer.transform, false);
        var listItem = listItemGo.GetComponent<ConsumableSelectionListItemView>();
        bool isLocked = false;
        string lockText = null;
        // A bait with the boss-fish guarantee stat is locked when the active spot cannot spawn a
        // boss fish.
        if (equipmentVO.GetEquipmentStatValue(EquipmentStatEnum.BossFishGuaranty) > 0)
        {
          isLocked = !spotService.CanBossFishSpawn(gameplayModel.ActiveSpotVO);
          if (isLocked)
          {
            lockText = L10N.GetTextId("Bait_BossFishNotFound");
          }
        }
        else if (equipmentVO.GetEquipmentStatValue(EquipmentStatEnum.CatchOfTheDayGuaranty) > 0)
        {
          var spotFishIds = gameplayModel.ActiveSpotVO.Definition.FishInSpot.IdList;
          var catchOfTheDayFishIds = timedQuestService.GetDailyChallangeFishIds();
          // The bait is usable only if the spot shares a fish with today's challenge; for example,
          // spot fish {3, 7} and challenge fish {7} overlap. Even then it is locked once the daily
          // challenge is complete.
          var fishInCatchOfTheDayArea = spotFishIds.Intersect(catchOfTheDayFishIds).Any();
          if (!fishInCatchOfTheDayArea)
          {
            isLocked = true;
            lockText = L10N.GetTextId("Bait_NoCatchOfTheDayInSpot");
          }
          else if (timedQuestService.IsTimedQuestComplete(TimedQuestCategoryEnum.DAILY_CHALLENGE))
          {
            isLocked = true;
            lockText = L10N.GetTextId("Bait_CatchOfTheDayAlreadyCompleted");
          }
        }

        // If the set's current consumable is now locked, the selection switches to the default
        // bait so a locked item is not kept selected.
        if (isLocked && equipmentVO.Definition.Id == selectedItem.Definition.Id)
        {
          selectedItem = equipmentService.GetEquipment(BalancingValues.DEFAULT_BAIT);
        }

        listItem.SetProperties(equipmentVO, isLocked, lockText);
        // This handler is removed again in ClearList before the row goes back to the pool.
        listItem.OnSelected += SelectEquipment;
      }

      // get more item
      var getMoreItemGo = objectPool.GetPooledObject("ui", "ConsumableSelectionGetMoreListItem");
      getMoreItemGo.transform.SetParent(ListContainer.transform, false);

      // trigger default selection
      SelectEquipment(selectedItem);
    }

    private void ClearList()
    {
      // normal items
      var listItems = ListContainer.GetComponentsInChildren<ConsumableSelectionListItemView>();
      foreach (ConsumableSelectionListItemView listItem in listItems)
      {
        listItem.OnSelected -= SelectEquipment;
      }

      objectPool.ReturnAllPooledClildren(ListContainer);
    }

    private void SelectEquipment(EquipmentVO equipmentVO)
    {
      var listItems = ListContainer.GetComponentsInChildren<ConsumableSelectionListItemView>();
      foreach (ConsumableSelectionListItemView listItem in listItems)
      {
        // Rows are matched by definition id, so only the row for the chosen item is highlighted.
        // If no row has that id, none is highlighted.
        listItem.SetSelected(listItem.CurrentItem.Definition.Id == equipmentVO.Definition.Id);
      }

      FillInfo(equipmentVO);
      // The popup handlers read the choice from the equipment set, so the info shown follows the
      // latest selection.
      equipmentSetVO.Consumables[equipmentType] = equipmentVO;
    }

    private void FillInfo(EquipmentVO equipmentVO)
    {
      NameText.text = stringFactory.GetItemName(equipmentVO, false);
      RarityText.text = stringFactory.GetRarityName(equipmentVO.Rarity);
      RarityText.color = RarityColor.GetTextColorDark(equipmentVO.Definition.Rarity);
      ConsumableStatListWidget.SetProperties(equipmentVO, false, "ConsumableStatSmallListItem");
    }

    private void OnInfoButton()
    {
      openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.ConsumablesInfoPopup, new ConsumablesInfoPopupPropoerties(equipmentSetVO.Consumables[equipmentType])));
    }

    public void OnPointerClick(PointerEventData eventData)
    {
      // Only a click whose pointerEnter object is InfoArea opens the popup; clicks elsewhere on
      // the widget do nothing.
      if (eventData.pointerEnter == InfoArea)
      {
        soundService.PlaySfx(SoundId.UI_Generic);
        openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.ConsumablesInfoPopup, new ConsumablesInfoPopupPropoerties(equipmentSetVO.Consumables[equipmentType])));
      }
    }
  }
}
