using UnityEngine;
using UnityEngine.UI;

namespace Briletec
{
    /// <summary>
    /// Icon of one item on its rarity container, with the rarity stars.
    /// </summary>
    public class ItemIconWidget : UIView
    {
        public Image ItemImage;
        public Image RarityContainerImage;
        public Image RarityStarsImage;

        /// <summary>
        /// An item not revealed, such as a fish not caught yet, shows as a black silhouette, as
        /// quest icons do for locked fish; its rarity is still shown.
        /// </summary>
        public void SetItem(IItem item, bool revealed = true)
        {
            ItemImage.sprite = iconFactory.CreateItemIcon(item);
            ItemImage.color = revealed ? Color.white : Color.black;
            RarityContainerImage.sprite = iconFactory.CreateRarityContainer(item.Rarity);
            RarityStarsImage.sprite = iconFactory.CreateRarityStars(item.Rarity);
        }
    }
}
