/*
 * Pops in one teaser item icon with its rarity sound.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Briletec;
using Zenject;
using TMPro;

namespace Briletec
{
	public class SpotStartItemPreviewElementView : UIView
	{
		public Image ItemImage;

		public void SetProperties(ILevelItem levelItem, int count)
		{
			ItemImage.sprite = iconFactory.CreateLevelItemPreviewIcon(levelItem);
			// count is the item's position and staggers the entries: index 2 waits 0.6 s and then
			// grows over 0.5 s, with its sound using the same delay.
			float delayTime = count * 0.3f;
			ItemImage.transform.localScale = Vector3.zero;
			ItemImage.transform.DOScale(Vector3.one, 0.5f).SetDelay(delayTime);
			soundService.PlaySfx (SoundId.GetRarityShortSfx (levelItem.Rarity), false, delayTime);
		}
    }
}
