/*
 * A help popup that lists every EquipmentStatEnum value with its icon and description.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Briletec
{
  public class EquipmentHelpPopupView : PopupView
  {
    public GameObject StatList;
    public Button CloseButton;

    void Awake()
    {
      viewName = PopupNameEnum.EquipmentHelpPopup.ToString();

      CloseButton.onClick.AddListener(Close);

      // Rows are built once in Awake, one per enum value, and are never returned to the pool, so
      // the list stays fixed for the life of this view.
      foreach (EquipmentStatEnum statEnum in Enum.GetValues(typeof(EquipmentStatEnum)))
      {
        var go = objectPool.GetPooledObject("ui", "EquipmentHelpListItem");
        go.transform.SetParent(StatList.transform, false);

        var view = go.GetComponent<EquipmentHelpListItemView>();
        view.SetProperties(statEnum);
      }
    }
  }
}
