/*
 * Shows one guaranteed-content row: a generic icon for the rarity, and a count text whose
 * localization key is Common_ItemCount_ followed by the rarity name.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Zenject;

namespace Briletec
{
	public class GaranteedContenttListItemView : MonoBehaviour
	{
		public Image ItemImage;
		public TextMeshProUGUI ItemText;

		[Inject]
		private IconFactory iconFactory;

		public void SetProperties(RarityEnum rarity, int count)
		{
			ItemImage.sprite = iconFactory.CreateItemTypeGenericIcon(rarity);

			ItemText.text = L10N.GetTextId("Common_ItemCount_" + rarity, count);
		}
	}
}
