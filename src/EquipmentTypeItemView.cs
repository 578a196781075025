/*
 * Fills a fixed set of part tiles for one equipment type and sets the type illustration for the
 * given environment.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Briletec
{
  public class EquipmentTypeItemView : UIView
  {
    public List<EquipmentPartItemView> PartList;
    public Image TypeIllustration;

    public void SetProperties(EquipmentTypeEnum equipmentTypeEnum, EnvironmentCategoryEnum environmentCategory, List<EquipmentVO> partList)
    {
      TypeIllustration.sprite = iconFactory.CreateEnvironmentEquipmentIcon(environmentCategory, equipmentTypeEnum);

      // Only upgradeable parts take a slot, so index counts filled tiles, not parts. For example,
      // parts [A upgradeable, B not, C upgradeable] put A in PartList[0] and C in PartList[1].
      // Tiles after the last filled index keep whatever they held before.
      var index = 0;
      foreach (var equipment in partList)
      {
        if (equipment.Definition.IsUpgradeable)
        {
          var equipmentPartView = PartList[index];
          equipmentPartView.SetProperties(equipment);
          index++;
        }
      }
    }
  }
}
