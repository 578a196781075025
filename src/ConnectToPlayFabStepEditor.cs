/*
 * Logs into PlayFab with the current custom id only, with no Google Play path, and completes as
 * soon as any login result arrives, success or failure.
 */
using Zenject;
using PlayFab.ClientModels;
using PlayFab;

namespace Briletec
{
	public class ConnectToPlayFabStepEditor : AAsyncStep
	{
		[Inject]
		private CustomIdService customIdService;
		[Inject]
		private PlayFabService playFabService;

		public ConnectToPlayFabStepEditor()
		{
		}

		protected override void Execute()
		{
			this.playFabService.LoginWithCustomId (this.customIdService.CustomId);
			this.playFabService.LoginResult += this.OnLoginResult;
		}

		private void OnLoginResult(LoginMethod loginMethod, PlayFabErrorCode playFabErrorCode, LoginResult loginResult)
		{
			this.playFabService.LoginResult -= this.OnLoginResult;
			this.OnComplete ();
		}
	}
}
