/*
 * Yes/no popup asking whether the player wants to change their name, with the caller's callbacks
 * carried in ChangeNameAskPopupProperties. Yes closes the popup, runs the yes callback, opens
 * ChangeNamePopup and tracks true. No closes the popup, tracks false and runs the no callback.
 */
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
	public class ChangeNameAskPopupProperties : IPopupProperties
	{
		public readonly System.Action YesButtonAction;
		public readonly System.Action NoButtonAction;

		public ChangeNameAskPopupProperties(System.Action yesButtonAction, System.Action noButtonAction)
		{
			YesButtonAction = yesButtonAction;
			NoButtonAction = noButtonAction;
		}
	}

	public class ChangeNameAskPopupView : PopupView
	{
	    public Button YesButton;
	    public Button NoButton;
	    
	    [Inject] private TrackingService trackingService;
		[Inject] private SocialService socialService;

		
		private ChangeNameAskPopupProperties popupProperties;
		
		
		private void Awake()
		{
			viewName = PopupNameEnum.ChangeNameAskPopup.ToString();
			// Tapping the background does not close this popup, so the player has to press Yes or
			// No.
			CloseOnTapOnBackground = false;

			YesButton.onClick.AddListener(OnYesButton);
			NoButton.onClick.AddListener(OnNoButton);
		}

		public override void SetProperties(IPopupProperties properties)
		{
			popupProperties = (ChangeNameAskPopupProperties) properties;
		}

		private void OnYesButton()
		{
			Close();
            
			// NullSafeInvoke is used for both callbacks, so either action may be left null.
			popupProperties.YesButtonAction.NullSafeInvoke();

			openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.ChangeNamePopup));
			
			trackingService.TrackAskNameChange(true);					
		}

		private void OnNoButton()
		{
			Close();
			trackingService.TrackAskNameChange(false);
            popupProperties.NoButtonAction.NullSafeInvoke();
		}
	}
}
