/*
 * Shows one equipment type within one environment category: its stats and its illustrated parts,
 * plus a button that opens the shop popup for more parts. RefreshView asks EquipmentService for
 * the environment's equipment set on every call, so it reads the service's current data.
 * SetProperties sets the name, refreshes, then subscribes to EquipmentUpdatedSignal. DisableView
 * unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
  public class EquipmentTypeInfoPopupProperties : IPopupProperties
  {
    public readonly EquipmentTypeEnum EquipmentTypeEnum;
    public readonly EnvironmentCategoryEnum EnvironmentCategory;

    public EquipmentTypeInfoPopupProperties(EquipmentTypeEnum equipmentTypeEnum, EnvironmentCategoryEnum environmentCategory)
    {
      EquipmentTypeEnum = equipmentTypeEnum;
      EnvironmentCategory = environmentCategory;
    }
  }

  public class EquipmentTypeInfoPopupView : PopupView
  {
    public TMPro.TextMeshProUGUI NameText;
    public Button CloseButton;
    public Button GetMorePartsButton;
    public EquipmentTypeItemView EquipmentTypeItemView;
    public EquipmentStatListWidget StatListWidget;

    [Inject]
    private EquipmentService equipmentService;
    [Inject]
    private EquipmentUpdatedSignal equipmentUpdatedSignal;

    /// <summary>
    /// The type and environment pair held here is what OnEquipmentUpdated compares against.
    /// </summary>
    private EquipmentTypeInfoPopupProperties popupProperties;

    void Awake()
    {
      viewName = PopupNameEnum.EquipmentTypeInfoPopup.ToString();

      CloseButton.onClick.AddListener(Close);
      GetMorePartsButton.onClick.AddListener(OnGetMorePartsButton);
    }

    public override void SetProperties(IPopupProperties properties)
    {
      popupProperties = (EquipmentTypeInfoPopupProperties)properties;
      NameText.text = stringFactory.GetEquipmentTypeName(popupProperties.EquipmentTypeEnum);

      RefreshView();
      equipmentUpdatedSignal.Listen(OnEquipmentUpdated);
    }

    protected override void DisableView()
    {
      equipmentUpdatedSignal.Unlisten(OnEquipmentUpdated);
    }

    private void RefreshView()
    {
      // The set is fetched again on each refresh rather than cached, so changes reported through
      // the signal appear in the redraw.
      var equipmentSetVO = equipmentService.GetEquipmentSetForEnvironment(popupProperties.EnvironmentCategory);

      var statItemVO = equipmentSetVO.GetEquipmentTypeStats(popupProperties.EquipmentTypeEnum);
      StatListWidget.SetProperties(statItemVO, "EquipmentTypeInfoPopupStatItem", false);

      var partList = equipmentSetVO.GetEquipmentPartsForTypeStats(popupProperties.EquipmentTypeEnum);
      EquipmentTypeItemView.SetProperties(popupProperties.EquipmentTypeEnum, popupProperties.EnvironmentCategory, partList);
    }

    private void OnEquipmentUpdated(EquipmentVO equipmentVO)
    {
      // Both the environment category and the equipment type must match. An update for the same
      // type in another environment, or for another type in the same environment, is ignored.
      if (popupProperties.EnvironmentCategory == equipmentVO.Definition.EnvironmentCategory && popupProperties.EquipmentTypeEnum == equipmentVO.Definition.EquipmentType)
      {
        RefreshView();
      }
    }

    private void OnGetMorePartsButton()
    {
      // This popup is not closed before the shop popup opens.
      openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.ShopPopup, new ShopPopupProperties(true, ShopSource.MORE_EQUIPMENT_PARTS)));
    }
  }
}
