/*
 * Shows a completed quest's icon and description, bounces the container upward, and closes itself
 * when the animation ends.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Briletec {
	public class QuestCompletePopupView : PopupView {
		public RectTransform Container;
		public Image QuestIcon;
		public Image QuestIconBadge;
		public TextMeshProUGUI QuestDescription;

		public QuestCompletePopupView() {
			viewName = PopupNameEnum.QuestCompletePopup.ToString();
		}

		public override void SetProperties(IPopupProperties properties) {
			var popupProperties = (QuestCompletePopupProperties)properties;
			iconFactory.SetSpotQuestIcon(popupProperties.QuestVO, QuestIcon, QuestIconBadge);
			QuestDescription.text = stringFactory.GetSpotQuestDescription(popupProperties.QuestVO);
			// Starts low each time so the tween always runs from 150 to 350.
			Container.anchoredPosition = new Vector3(0, 150);

			Sequence sequence = DOTween.Sequence();
			sequence.Append(Container.DOAnchorPosY(350, 1).SetEase(Ease.OutBounce));
			// One second of bounce plus a 1.5 s hold, so the popup closes about 2.5 s after
			// SetProperties.
			sequence.AppendInterval(1.5f)
				.OnComplete(Close);
		}
	}
}
