/*
 * Card for a fish not yet caught. Its icon is set with SetItem's second argument false, and a
 * click plays the locked sound and shows a red overlay text instead of opening details.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class FishCardMissingView : UIView, IPointerClickHandler
    {
		[Inject] ShowOverlayTextSignal showOverlayTextSignal;

		public ItemIconWidget ItemIconWidget;

		public void SetProperties(FishVO fishVO)
        {
			ItemIconWidget.SetItem(fishVO, false);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            soundService.PlaySfx(SoundId.UI_Locked);            
            showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter(L10N.GetTextId("Common_Unknown"), Color.red));
        }
    }
}
