/*
 * Card for a caught fish that shows its icon and collection progress and opens the fish info popup
 * when clicked. SetProperties stores the fish and starts listening to the fish update signal.
 * DisableView stops listening. Only updates that carry the same fish id refresh the progress
 * widget.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class FishCardHaveView : UIView, IPointerClickHandler
    {
        [Inject] FishUpdatedSignal fishUpdatedSignal;

		public ItemIconWidget ItemIconWidget;
        public CollectionCardProgressWidget CollectionCardProgressWidget;

		FishVO fishVO;

        public void SetProperties(FishVO fishVO)
        {
            this.fishVO = fishVO;

            fishUpdatedSignal.Listen(OnFishUpdated);

            ItemIconWidget.SetItem(fishVO);
            RefreshContent();
        }

		protected override void DisableView()
        {
            fishUpdatedSignal.Unlisten(OnFishUpdated);
        }

        void OnFishUpdated(FishVO updatedFishVO)
        {
            // Compares definition ids rather than references, so an update that carries a
            // different instance of the same fish still refreshes this card.
            if (fishVO.Definition.Id == updatedFishVO.Definition.Id)
            {
                RefreshContent();
            }
        }

		void RefreshContent()
        {
            CollectionCardProgressWidget.SetProperties(fishVO.CollectionCard);
        }
        
        public void OnPointerClick(PointerEventData eventData)
        {
            soundService.PlaySfx(SoundId.UI_Generic);
            // Passes this card's stored fish to the info popup.
            openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.FishInfoPopup, new FishInfoPopupProperties(fishVO)));
        }
	}
}
