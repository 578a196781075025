/*
 * Clicking this list entry plays the generic UI sound and opens the shop popup, marked as coming
 * from the bait selection.
 */
using UnityEngine.EventSystems;

namespace Briletec
{
  public class ConsumableSelectionGetMoreListItemView : UIView, IPointerClickHandler
  {
    public void OnPointerClick(PointerEventData eventData)
    {
      soundService.PlaySfx(SoundId.UI_Generic);
      openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.ShopPopup, new ShopPopupProperties(true, ShopSource.MORE_BAIT_SELECTION)));
    }
  }
}
