using UnityEngine.UI;

namespace Briletec
{
    /// <summary>
    /// Row of EquipmentStatListWidget: a stat icon, a long or short text of its value and, when
    /// above zero, the gain of the next level.
    /// </summary>
    public class EquipmentStatListItemView : UIView
    {
        public Image StatIcon;
        public TMPro.TextMeshProUGUI StatText;
        public TMPro.TextMeshProUGUI ChangeText;

        public void SetProperties(EquipmentStatEnum statEnum, float value, float change, bool fullText)
        {
            StatIcon.sprite = iconFactory.CreateEquipmentStatIcon(statEnum);
            StatText.text = fullText ? stringFactory.GetEquipmentStatLongText(statEnum, value) : stringFactory.GetEquipmentStatShortText(statEnum, value);

            ChangeText.gameObject.SetActive(change > 0);
            if (change > 0)
            {
                ChangeText.text = "+" + stringFactory.GetEquipmentStatShortText(statEnum, change);
            }
        }
    }
}
