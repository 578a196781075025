/*
 * One row of the equipment help list, showing the icon and the description text for a single
 * equipment stat.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Briletec
{
  public class EquipmentHelpListItemView : UIView
  {
    public Image StatIcon;
    public TMPro.TextMeshProUGUI StatText;

    public void SetProperties(EquipmentStatEnum statEnum)
    {
      StatIcon.sprite = iconFactory.CreateEquipmentStatIcon(statEnum);
      StatText.text = stringFactory.GetEquipmentStatDescription(statEnum);
    }
  }
}
