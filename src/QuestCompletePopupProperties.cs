/*
 * Carries the completed quest that QuestCompletePopupView displays.
 */
namespace Briletec {
	public class QuestCompletePopupProperties : IPopupProperties {
		public readonly QuestVO QuestVO;

		public QuestCompletePopupProperties(QuestVO questVO) {
			QuestVO = questVO;
		}
	}
}
