/*
 * Fills a trophy row with the fish's icon, its name, its record size as text and an icon for its
 * record size category.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Briletec
{
  public class TrophyListItemView : UIView
  {
    public Image FishImage;
    public TextMeshProUGUI NameText;
    public TextMeshProUGUI SizeText;
    public Image SizeCategoryImage;

    public void SetProperties(FishVO fishVO)
    {
      FishImage.sprite = iconFactory.CreateItemIcon(fishVO);
      NameText.text = stringFactory.GetItemName(fishVO, false);
      SizeText.text = stringFactory.GetFishSizeString(fishVO.RecordSize);
      SizeCategoryImage.sprite = iconFactory.CreateFishSizeCategoryIcon(fishVO.RecordSizeCategory);
    }
  }
}
