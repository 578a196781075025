/*
 * One row in the consumable picker, showing an item icon, its amount and an optional lock message.
 * A locked row ignores clicks. An unlocked row plays a sound and raises OnSelected with
 * CurrentItem. The parent widget sets the highlight through SetSelected.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Briletec
{
  public class ConsumableSelectionListItemView : UIView, IPointerClickHandler
  {
    public Image BackgroundImage;
    public ItemIconWidget ItemIconWidget;
    public TextMeshProUGUI AmountText;
    public TextMeshProUGUI LockedText;
    public GameObject AmountTextContainer;
    public GameObject LockedTextContainer;

    private bool isLocked;

    public EquipmentVO CurrentItem;

    public event Action<EquipmentVO> OnSelected;

    public void SetProperties(EquipmentVO equipmentVO, bool isLocked, string lockText)
    {
      CurrentItem = equipmentVO;
      this.isLocked = isLocked;
      this.ItemIconWidget.SetItem(equipmentVO, true);
      // Locked rows hide the amount, and the lock message appears only when lockText is not null
      // as well.
      AmountTextContainer.SetActive(!isLocked);
      AmountText.text = stringFactory.GetEquipmentAmountString(equipmentVO, true);
      LockedText.gameObject.SetActive(isLocked && lockText != null);
      LockedTextContainer.SetActive(isLocked && lockText != null);
      if (lockText != null)
      {
        // The text is set whenever it is given, but it is visible only when the row is also
        // locked.
        LockedText.text = lockText;
      }
    }

    public void SetSelected(bool selected)
    {
      // The highlight is shown by swapping the background sprite between a yellow and a blue
      // container icon.
      BackgroundImage.sprite = selected ? iconFactory.CreateGenericIcon("Container_Highlight_Yellow") : iconFactory.CreateGenericIcon("Container_Blue");
    }

    public void OnPointerClick(PointerEventData eventData)
    {
      // Locked rows swallow the click with no sound and no OnSelected event.
      if (isLocked)
      {
        return;
      }

      soundService.PlaySfx(SoundId.UI_Generic);
      ActionExtensions.NullSafeInvoke(OnSelected, CurrentItem);
    }
  }
}
