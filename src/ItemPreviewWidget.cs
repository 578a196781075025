using System.Collections.Generic;
using UnityEngine;

namespace Briletec
{
    /// <summary>
    /// Row of preview icons for the items of a level, built like the preview of the cast popup.
    /// </summary>
    public class ItemPreviewWidget : UIView
    {
        public GameObject PreviewList;

        /// <summary>
        /// Old icons are destroyed, not pooled, and one icon per teaser item is created in teaser
        /// order.
        /// </summary>
        public void FillList(GeneratedLevel level)
        {
            GameObjectHelper.RemoveAllChildren(PreviewList);

            List<ILevelItem> teaserItems = level.GetTeaserItems();
            for (int i = 0; i < teaserItems.Count; i++)
            {
                GameObject go = prefabFactory.Create("ui", "SpotStartItemPreviewElement");
                go.transform.SetParent(PreviewList.transform, false);
                SpotStartItemPreviewElementView previewItemView = go.GetComponent<SpotStartItemPreviewElementView>();
                previewItemView.SetProperties(teaserItems[i], i);
            }
        }
    }
}
