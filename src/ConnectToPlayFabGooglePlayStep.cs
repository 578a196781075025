/*
 * Logs the player into PlayFab during loading. It picks one of three flows by checking whether
 * player prefs hold a custom id and whether Google Play has a server auth code. Each flow attaches
 * one handler to the PlayFab service's LoginResult or LinkResult event. Each handler detaches
 * itself before continuing, so the handlers chain from login to link. Every path ends in
 * OnComplete, which tracks progress, stops the timeout started in Execute and drops all listeners.
 * If a Google account is already claimed by another PlayFab account, Google Play is reconnected on
 * the next frame and the step logs in with that account instead.
 */
using System.Collections;
using Zenject;
using PlayFab.ClientModels;
using PlayFab;
using UnityEngine;

namespace Briletec
{
	public class ConnectToPlayFabGooglePlayStep : AAsyncStep
	{
		[Inject]
		private CustomIdService customIdService;
		[Inject]
		private PlayFabService playFabService;
		[Inject]
		private GooglePlayService googlePlayService;

		/// <summary>
		/// Seconds passed to StartCustomTimeout at the start of Execute.
		/// </summary>
		private const float TimeoutInSeconds = 5.0f;


		public ConnectToPlayFabGooglePlayStep ()
		{
		}

		protected override void Execute()
		{
			this.StartCustomTimeout (TimeoutInSeconds, "ConnectToPlayFabGooglePlay");
			Debug.Log ("AuthLog: ConnectToPlayFabGooglePlayStep HasServerAuthCode: " + googlePlayService.HasServerAuthCode () + " HasCustomId: " + !string.IsNullOrEmpty (customIdService.CustomId));

			// The stored id decides the flow; a null or empty value counts as having no custom id.
			string playerPrefsId = this.customIdService.LoadCustomIdPlayerPrefs ();

			//user has no custom id
			if (string.IsNullOrEmpty (playerPrefsId)) {
				Debug.Log ("AuthLog: User has no custom Id");

				if (this.googlePlayService.HasServerAuthCode ()) {
					Debug.Log ("AuthLog: User is connected to Google play");

					// Google Account: Create, Login, Link
					this.playFabService.LoginResult += this.OnLoginResultGoogleAccount;
					// createAccount is true here, so an unknown Google account may get a new
					// PlayFab account. OnLoginResultGoogleAccount then links a custom id if the
					// account has none.
					this.playFabService.LoginWithGoogleAccount (this.googlePlayService.ServerAuthCode, createAccount: true);
				} else {
					Debug.Log ("AuthLog: User not connected to Google play");

					//Custom Id: Create, Login, Link
					this.customIdService.SaveCustomIdPlayerPrefs(customIdService.GenerateCustomId());
					this.playFabService.LoginResult += this.OnLoginResultCustomIdNoGoogleAccount;
					this.playFabService.LoginWithCustomId (this.customIdService.CustomId);
				}
			}
			//user has custom id
			else {
				Debug.Log ("AuthLog: User has custom Id");

				this.customIdService.SaveCustomIdPlayerPrefs(playerPrefsId);//ensure not nonsense custom id overrides it

				if (this.googlePlayService.HasServerAuthCode ()) {
					Debug.Log ("AuthLog: User is connected to Google play");

					//Custom Id + Google Account: Login, Link
					this.playFabService.LoginResult += this.OnLoginResultCustomIdWithGoogleAccount;
					// Logs in by custom id first; on success,
					// OnLoginResultCustomIdWithGoogleAccount links the Google account to that same
					// PlayFab account.
					this.playFabService.LoginWithCustomId (this.customIdService.CustomId);
				} else {
					Debug.Log ("AuthLog: User not connected to Google play");
					//Custom Id: Login
					this.playFabService.LoginResult += this.OnLoginResultCustomIdNoGoogleAccount;
					this.playFabService.LoginWithCustomId (this.customIdService.CustomId);
				}
			}
		}
		/// <summary>
		/// Every path ends here, making this the one place that stops the timeout and detaches any
		/// listener still attached before handing off to the base completion.
		/// </summary>
		protected override void OnComplete()
		{
			this.trackingService.TrackAppLoading (AppLoadingStep.PlayerDataPlayFabComplete);
			StopCustomTimeout ();
			RemoveAllListener ();
			base.OnComplete ();
		}

		/// <summary>
		/// Removing a handler that is not subscribed leaves a C# event unchanged, so every handler
		/// can be listed here whichever flow ran.
		/// </summary>
		private void RemoveAllListener()
		{
			this.playFabService.LoginResult -= this.OnLoginResultGoogleAccount;
			this.playFabService.LoginResult -= this.OnLoginResultCustomIdNoGoogleAccount;
			this.playFabService.LoginResult -= this.OnLoginResultCustomIdWithGoogleAccount;
			this.playFabService.LinkResult -= this.OnLinkResultCustomId;
			this.playFabService.LinkResult -= this.OnLinkResultGoogleAccount;
			this.googlePlayService.ConnectionStateChanged -= ConnectionStateChangedLogin;
		}

		//#1 Google Account: Create, Login, Link
		private void OnLoginResultGoogleAccount(LoginMethod loginMethod, PlayFabErrorCode playFabErrorCode, LoginResult loginResult)
		{
			Debug.Log ("AuthLog: OnLoginResultGoogleAccountCreate PlayFabErrorCode " + playFabErrorCode);
			// Detaches first because ConnectionStateChangedLogin attaches this same handler again
			// after a reconnect.
			this.playFabService.LoginResult -= this.OnLoginResultGoogleAccount;
			if (playFabErrorCode == PlayFabErrorCode.Success) {
				this.UpdateDisplayNameAndAvatar ();

				//Google account created or custom Id null/empty
				if (this.playFabService.AccountInfo.CustomIdInfo == null) {
					// On a successful login, a new id is generated, saved and linked to the
					// account; on a failed login, linking is skipped and the step completes.
					this.customIdService.SaveCustomIdPlayerPrefs(customIdService.GenerateCustomId());
					this.playFabService.LinkResult += this.OnLinkResultCustomId;
					this.playFabService.LinkCustomId (this.customIdService.CustomId);
				} else {
					this.OnComplete ();
				}
			} else {
				OnComplete ();
			}
		}

		private void OnLinkResultCustomId(LoginMethod loginMethod, PlayFabErrorCode playFabErrorCode)
		{
			Debug.Log ("AuthLog: OnLinkResultCustomId PlayFabErrorCode " + playFabErrorCode);
			// Completes whatever the link outcome; the error code is only logged.
			this.playFabService.LinkResult -= this.OnLinkResultCustomId;
			this.OnComplete ();
		}
		//#3 Custom Id: Create, Login, Link
		private void OnLoginResultCustomIdNoGoogleAccount(LoginMethod loginMethod, PlayFabErrorCode playFabErrorCode, LoginResult loginResult)
		{
			Debug.Log ("AuthLog: OnLoginResultCustomIdNoGoogleAccount PlayFabErrorCode " + playFabErrorCode);
			// The login outcome is only logged; the step completes whether it succeeded or failed.
			this.playFabService.LoginResult -= this.OnLoginResultCustomIdNoGoogleAccount;
			this.OnComplete ();
		}
		//#2 Custom Id + Google Account: Login, Link
		private void OnLoginResultCustomIdWithGoogleAccount(LoginMethod loginMethod, PlayFabErrorCode playFabErrorCode, LoginResult loginResult)
		{
			Debug.Log ("AuthLog: OnLoginResultCustomIdWithGoogleAccount PlayFabErrorCode " + playFabErrorCode);
			this.playFabService.LoginResult -= this.OnLoginResultCustomIdWithGoogleAccount;
			// Linking is tried only after a successful custom-id login; a failed login completes
			// without linking.
			if (playFabErrorCode == PlayFabErrorCode.Success) {
				this.playFabService.LinkResult += this.OnLinkResultGoogleAccount;
				this.playFabService.LinkGoogleAccount (this.googlePlayService.ServerAuthCode);
			} else {
				OnComplete ();
			}
		}

		private void OnLinkResultGoogleAccount(LoginMethod loginMethod, PlayFabErrorCode playFabErrorCode)
		{
			Debug.Log ("AuthLog: OnLinkResultGoogleAccount PlayFabErrorCode " + playFabErrorCode);
			this.playFabService.LinkResult -= this.OnLinkResultGoogleAccount;
			// Success refreshes name and avatar from the Play Games user. An already-claimed
			// Google account triggers a reconnect and a Google login. Any other error disconnects
			// Google Play and completes.
			switch (playFabErrorCode) {
			case PlayFabErrorCode.Success:
				this.UpdateDisplayNameAndAvatar ();
				this.OnComplete ();
				break;
			case PlayFabErrorCode.LinkedAccountAlreadyClaimed:
				Debug.Log ("AuthLog: Google accunt is connected with other account: Reconnect with other account");
				//Login failed because Google Account is connected to other PlayFab account.
				this.StopCustomTimeout ();
				this.googlePlayService.Disconnect ();
				// coroutineRunner is inherited from the base class; a coroutine is used so the
				// reconnect can wait a frame after Disconnect.
				this.coroutineRunner.StartCoroutine (this.ReconnectNextFrameAndLogin ());
				break;
			default:
				this.googlePlayService.Disconnect ();
				this.OnComplete ();
				break;
			}
		}

		private IEnumerator ReconnectNextFrameAndLogin()
		{
			// Waits one frame after Disconnect before calling Connect again.
			yield return null;
			Debug.Log ("AuthLog: ReconnectNextFrameAndLogin");
			this.googlePlayService.ConnectionStateChanged += this.ConnectionStateChangedLogin;
			this.googlePlayService.Connect ();
		}

		private void ConnectionStateChangedLogin(bool success)
		{
			Debug.Log ("AuthLog: ConnectionStateChangedLogin success: " + success + " has authcode: " + this.googlePlayService.HasServerAuthCode ());
			this.googlePlayService.ConnectionStateChanged -= this.ConnectionStateChangedLogin;
			// A successful connect without an auth code counts as a failure. createAccount is
			// false, so only a PlayFab account already tied to this Google account is used. The
			// result goes back to OnLoginResultGoogleAccount, which may still link a custom id.
			if (success && this.googlePlayService.HasServerAuthCode ()) {
				this.playFabService.LoginResult += this.OnLoginResultGoogleAccount;
				this.playFabService.LoginWithGoogleAccount (this.googlePlayService.ServerAuthCode, createAccount: false);
			} else {
				this.googlePlayService.Disconnect ();
				this.OnComplete ();
			}
		}

		private void UpdateDisplayNameAndAvatar()
		{
			var playGamesLocalUser = this.googlePlayService.GetPlayGamesLocalUser ();
			// Skips the update when no Play Games local user is available.
			if (playGamesLocalUser != null) {
				this.playFabService.UpdateDisplayNameAndAvatar (playGamesLocalUser.userName, playGamesLocalUser.AvatarURL);
			}
		}

	}
}
