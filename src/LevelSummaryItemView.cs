/*
 * Fills one row of the level summary for a fish: rarity stars, the fish icon (tinted black when
 * not caught) and, for caught fish only, a size icon and daily-challenge badge that pop in with a
 * rarity sound.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using DG.Tweening;

namespace Briletec
{
	public class LevelSummaryItemView : UIView
	{
		public Image RarityStarsImage;
		public Image FishImage;
		public Image SizeCategoryImage;
		public Image COTDImage;

		public void SetProperties(ILevelItem levelItem, bool isFound, bool isCOTD, int count)
		{
		    var fishLevelItem = (FishLevelItem) levelItem;
		    var fishVO = fishLevelItem.FishVO;
		    
            RarityStarsImage.sprite = iconFactory.CreateRarityStarsRound(fishVO.Rarity);
            FishImage.sprite = iconFactory.CreateItemIcon(fishVO);
		    FishImage.color = isFound ? Color.white : Color.black;

		    // Both badges start at scale zero so a reused pooled row never keeps a previous row's
		    // badge; only caught fish scale them back in.
		    SizeCategoryImage.transform.localScale = Vector3.zero;
		    COTDImage.transform.localScale = Vector3.zero;

		    if (isFound)
		    {
		        SizeCategoryImage.sprite = iconFactory.CreateFishSizeCategoryIcon(fishLevelItem.FishSizeCategory);
                // Staggers rows by list position, e.g. the row at index 2 starts after 0.6 s.
                var delay = count * 0.3f;
		        SizeCategoryImage.transform.DOScale(Vector3.one, 0.5f).SetDelay(delay);
                if(isCOTD)
		            COTDImage.transform.DOScale(Vector3.one, 0.5f).SetDelay(delay);
                soundService.PlaySfx(SoundId.GetRarityShortSfx(fishVO.Rarity), false, delay);
		    }
		}
	}
}
