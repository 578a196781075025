/*
 * Shows a spot's boss fish either as its caught record or as a locked silhouette, and reacts to
 * taps on it. SetProperties reads the caught flag and the fish from the spot and caches both.
 * OnPointerClick then uses that cached state to open the fish info popup or to show a red
 * not-caught overlay, so SetProperties must run before the first tap.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Briletec;
using TMPro;
using Zenject;

namespace Briletec
{
	public class BossfishLayerView : UIView, IPointerClickHandler
	{
		public Image FishImage;
		public TextMeshProUGUI SpotNameText;
		public GameObject LayerCaught;
		public TextMeshProUGUI BossFishNameText;
		public TextMeshProUGUI RecordSizeText;
		public Image RecordSizeImage;
		public GameObject LayerNotCaught;
		
		[Inject]
		private ShowOverlayTextSignal showOverlayTextSignal;
		[Inject]
		private FishService fishService;
		
		/// <summary>
		/// Cached by SetProperties and read on every click; it stays false until SetProperties
		/// runs.
		/// </summary>
		private bool isBossFishCaught;
		private FishVO fishVO;


		public void SetProperties(SpotVO spotVO)
		{
			isBossFishCaught = spotVO.IsBossFishCaught ();

			SpotNameText.text = stringFactory.GetSpotName (spotVO.Definition.Id);
			fishVO = fishService.GetFish (spotVO.Definition.BossFishId);

			FishImage.sprite = iconFactory.CreateItemIcon (fishVO);
			// An uncaught fish is drawn tinted black at 90% scale, while a caught one keeps its
			// own colours at full scale.
			FishImage.color = isBossFishCaught ? Color.white : Color.black;
			FishImage.transform.localScale = isBossFishCaught ? Vector3.one : Vector3.one * 0.9f;
			LayerCaught.SetActive (isBossFishCaught);
			LayerNotCaught.SetActive (!isBossFishCaught);

			if (isBossFishCaught) {
				RecordSizeImage.sprite = iconFactory.CreateFishSizeCategoryIcon (fishVO.RecordSizeCategory);
				BossFishNameText.text = stringFactory.GetItemName (fishVO, false);
				RecordSizeText.text = stringFactory.GetFishSizeString (fishVO.RecordSize);
			}
		}
		
		public void OnPointerClick (PointerEventData eventData)
		{
			if (isBossFishCaught) {
				soundService.PlaySfx (SoundId.UI_Generic);
				openPopupSignal.Fire (new OpenPopupSignal.Parameter (PopupNameEnum.FishInfoPopup, new FishInfoPopupProperties (fishVO)));
			} else {
				soundService.PlaySfx (SoundId.UI_Locked);
				showOverlayTextSignal.Fire (new ShowOverlayTextSignal.Parameter (L10N.GetTextId ("SpotDetailsPopup_BossfishLayer_NotCaught"), Color.red));
			}
		}
	}
}
