/*
 * A clickable tile for one equipment part that is drawn as a black silhouette until it is
 * unlocked. A part counts as unlocked when it has any collected cards or its card level is above
 * 1. Clicking an unlocked part opens EquipmentPartInfoPopup for that part. Clicking a locked one
 * plays the locked sound and shows a red overlay message.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
  public class EquipmentPartItemView : UIView, IPointerClickHandler
  {
    public Image ItemImage;
    public CollectionCardProgressWidget CollectionCardProgressWidget;
    public GameObject LayerLocked;

    public EquipmentVO EquipmentVO { get; private set; }

    [Inject]
    private ShowOverlayTextSignal showOverlayTextSignal;

    public void SetProperties(EquipmentVO equipmentVO)
    {
      name = "EquipmentPartItemView_" + equipmentVO.Definition.Id;

      EquipmentVO = equipmentVO;

      ItemImage.sprite = iconFactory.CreateItemIcon(equipmentVO);
      ItemImage.color = IsUnlocked() ? Color.white : Color.black;
      CollectionCardProgressWidget.SetProperties(EquipmentVO.CollectionCard, 0);
      CollectionCardProgressWidget.gameObject.SetActive(IsUnlocked());

      LayerLocked.SetActive(!IsUnlocked());
    }

    private bool IsUnlocked()
    {
      // Examples: zero cards at level 2 is unlocked, and one card at level 1 is unlocked, but zero
      // cards at level 1 stays locked.
      return EquipmentVO.CollectionCard.CollectedCards > 0 || EquipmentVO.CollectionCard.Level.CurrentLevel > 1;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
      if (IsUnlocked())
      {
        soundService.PlaySfx(SoundId.UI_Generic);
        openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.EquipmentPartInfoPopup, new EquipmentPartInfoPopupProperties(EquipmentVO)));
      }
      else
      {
        soundService.PlaySfx(SoundId.UI_Locked);
        showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter(L10N.GetTextId("EquipmentPartListItem_LockedText"), Color.red));
      }
    }
  }
}
