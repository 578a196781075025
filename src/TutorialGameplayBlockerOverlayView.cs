/*
 * Overlay that blocks taps during a tutorial, answering each tap with the locked sound and a red
 * overlay message.
 */
using Zenject;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletec
{
	public class TutorialGameplayBlockerOverlayView : OverlayView, IPointerClickHandler
	{
		[Inject] private ShowOverlayTextSignal showOverlayTextSignal;

		public TutorialGameplayBlockerOverlayView()
		{
		}

		void Awake()
		{
			viewName = OverlayNameEnum.TutorialGameplayBlockerOverlay.ToString();

			CloseExplicit = true;
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			soundService.PlaySfx(SoundId.UI_Locked);
			// The message is a literal string, not a localization id like the overlay texts
			// elsewhere.
			showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter("TUTORIAL ACTIVE", Color.red));
		}
	}
}
