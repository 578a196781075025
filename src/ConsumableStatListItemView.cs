/*
 * One row of a stat list: sets the stat's icon and its value text, long or short as fullText
 * chooses.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;
namespace Briletec
{
    public class ConsumableStatListItemView : UIView
    {
        public Image StatIcon;
        public TMPro.TextMeshProUGUI StatText;

        public void SetProperties(EquipmentStatEnum statEnum, float value, bool fullText)
        {
            StatIcon.sprite = iconFactory.CreateEquipmentStatIcon(statEnum);
            StatText.text = fullText ? stringFactory.GetEquipmentStatLongText(statEnum, value) : stringFactory.GetEquipmentStatShortText(statEnum, value);
        }
    }
}
