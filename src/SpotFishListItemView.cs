/*
 * One row in a spot's fish list. SetProperties stores the fish and whether it was caught, shows
 * its icon and name, and shows the record line and size icon only for caught fish. A tap opens the
 * fish info popup for a caught fish; otherwise it plays the locked sound with a red unknown
 * overlay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Briletec;
using TMPro;
using Zenject;

namespace Briletec
{
	public class SpotFishListItemView : UIView, IPointerClickHandler
	{
		public ItemIconWidget ItemIconWidget;
		public TextMeshProUGUI FishNameText;
		public TextMeshProUGUI FishRecordText;
		public Image FishSizeImage;

		[Inject]
		private ShowOverlayTextSignal showOverlayTextSignal;

		private FishVO fishVO;
		private bool isCaught;
		
		public void SetProperties (FishVO fishVO, bool isCaught)
		{
			this.fishVO = fishVO;
			this.isCaught = isCaught;
			ItemIconWidget.SetItem (fishVO, isCaught);
			FishNameText.text = stringFactory.GetItemName (fishVO, false);

			FishRecordText.gameObject.SetActive (isCaught);
			FishSizeImage.gameObject.SetActive (isCaught);
			
			// The record text and size icon are filled whenever the fish has a record, but they
			// stay hidden unless it is caught.
			if (fishVO.HasRecord ()) {
				FishRecordText.text = L10N.GetTextId ("SpotDetailsPopup_FishRecord", stringFactory.GetFishSizeString(fishVO.RecordSize));
				FishSizeImage.sprite = iconFactory.CreateFishSizeCategoryIcon (fishVO.RecordSizeCategory);
			}
		}

		public void OnPointerClick (PointerEventData eventData)
		{
			if (isCaught) {
				soundService.PlaySfx (SoundId.UI_Generic);
				openPopupSignal.Fire (new OpenPopupSignal.Parameter (PopupNameEnum.FishInfoPopup, new FishInfoPopupProperties (fishVO)));
			} else {
				soundService.PlaySfx (SoundId.UI_Locked);
				showOverlayTextSignal.Fire (new ShowOverlayTextSignal.Parameter (L10N.GetTextId ("Common_Unknown"), Color.red));
			}
		}


	}
}
