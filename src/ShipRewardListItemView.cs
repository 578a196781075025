/*
 * One reward row in the ship reward popup, showing an item's icon, its name and the formatted
 * amount passed in by the caller.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Briletec
{
  public class ShipRewardListItemView : UIView
  {
    public ItemIconWidget ItemIconWidget;
    public TMPro.TextMeshProUGUI NameText;
    public TMPro.TextMeshProUGUI AmountText;

    public void SetProperties(IItem itemVO, int amount)
    {
      ItemIconWidget.SetItem(itemVO, true);

      NameText.text = stringFactory.GetItemName(itemVO, false);
      AmountText.text = L10N.FormatNumber(amount);
    }
  }
}
