/*
 * Overlay identifiers; None is 0 and so the default, meaning no overlay.
 */
namespace Briletec {
	public enum OverlayNameEnum {
		None,

		CurrencyOverlay,
		TutorialCharOverlay,
		TutorialGameplayBlockerOverlay,
		UpdateClientOverlay
	}
}
