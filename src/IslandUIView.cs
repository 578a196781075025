/*
 * Island label that shows the spot's name and hands the spot id to the quest notification badge
 * widget.
 */
using TMPro;

namespace Briletec
{
    public class IslandUIView : UIView
    {
        public TextMeshProUGUI IslandName;
        public SpotQuestNotificationBadgeWidget SpotQuestNotificationBadgeWidget;

        public void SetProperties(SpotVO spotVO)
        {
            IslandName.text = stringFactory.GetSpotName(spotVO.Definition.Id);
            SpotQuestNotificationBadgeWidget.SpotId = spotVO.Definition.Id;
        }
    }
}
