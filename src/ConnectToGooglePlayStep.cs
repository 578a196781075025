/*
 * Connects to Google Play at startup, but only when the Play Games app is installed and
 * auto-connect is on; otherwise it finishes at once. Either way it tracks a loading milestone and
 * whether Google Play is available before completing.
 */
using Zenject;

namespace Briletec
{
	public class ConnectToGooglePlayStep : AAsyncStep
	{
		[Inject]
		private GooglePlayService googlePlayService;
		[Inject]
		private TrackingService trackingService;

		public ConnectToGooglePlayStep ()
		{
		}

		protected override void Execute()
		{
			if (this.googlePlayService.IsGooglePlayGamesAppInstalled()) {
				if (this.googlePlayService.AutoConnectOnStartup) {
					this.googlePlayService.ConnectionStateChanged += this.OnConnectionStateChanged;
					this.googlePlayService.Connect ();
				} else {
					this.CompleteStep (false);
				}
			} else {
				this.CompleteStep (false);
			}
		}

		private void OnConnectionStateChanged(bool success)
		{
			// Unsubscribes first so a later connection change cannot complete the step a second
			// time. A failed connect also turns auto-connect off.
			this.googlePlayService.ConnectionStateChanged -= this.OnConnectionStateChanged;
			if (!success) {
				this.googlePlayService.SetAutoConnect (false);
			}
			this.CompleteStep (success);
		}

		private void CompleteStep(bool googlePlayAvailability)
		{
			this.trackingService.TrackAppLoading (AppLoadingStep.PlayerDataAuthProviderComplete);
			this.trackingService.TrackGooglePlayAvailability (googlePlayAvailability);
			this.OnComplete ();
		}
	}
}
