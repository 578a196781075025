using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Zenject;

namespace Briletec
{
	/// <summary>
	/// Startup of the game scene: runs the loading steps one after another on the CoroutineRunner,
	/// then opens the game. Bound last in MainInstaller, so Initialize runs once the whole
	/// container is built.
	/// </summary>
	public class InitializationSequence : IInitializable
	{
		private const int TargetFrameRate = 60;

		[Inject]
		private DiContainer container;
		[Inject]
		private CoroutineRunner coroutineRunner;
		[Inject]
		private TrackingService trackingService;
		[Inject]
		private ApplicationService applicationService;
		[Inject]
		private TitleDataService titleDataService;
		[Inject]
		private LessonService lessonService;
		[Inject]
		private ApplicationGameLoadedSignal applicationGameLoadedSignal;
		[Inject]
		private OpenScreenSignal openScreenSignal;
		[Inject]
		private OpenOverlaySignal openOverlaySignal;

		private float startTime;

		public void Initialize()
		{
			this.startTime = Time.realtimeSinceStartup;
			this.coroutineRunner.StartCoroutine (CoroutineTools.Sequence (this.GetSteps ()));
		}

		/// <summary>
		/// The order follows AppLoadingStep: player data, then assets, then the game systems.
		/// Steps are created through the container so their [Inject] members are filled; their
		/// enumerators are lazy, so each step runs only when the sequence reaches it.
		/// </summary>
		private List<IEnumerator> GetSteps()
		{
			List<IEnumerator> steps = new List<IEnumerator> ();

			// Player data
			steps.Add (this.TrackStep (AppLoadingStep.Start));
			this.AddSteps (steps, "InitEnvironmentStep", this.container.Instantiate<InitEnvironmentStep> ().GetSteps ());
			this.AddSteps (steps, "LoadCustomIdStep", this.container.Instantiate<LoadCustomIdStep> ().GetSteps ());
			this.AddSteps (steps, "LoadLocalSaveGameStep", this.container.Instantiate<LoadLocalSaveGameStep> ().GetSteps ());
			if (Application.isEditor) {
				// The editor has no Play Games; it logs in with the custom id only.
				this.AddSteps (steps, "ConnectToPlayFabStepEditor", this.container.Instantiate<ConnectToPlayFabStepEditor> ().GetSteps ());
			} else {
				this.AddSteps (steps, "ConnectToGooglePlayStep", this.container.Instantiate<ConnectToGooglePlayStep> ().GetSteps ());
				this.AddSteps (steps, "ConnectToPlayFabGooglePlayStep", this.container.Instantiate<ConnectToPlayFabGooglePlayStep> ().GetSteps ());
			}
			this.AddSteps (steps, "LoadRemoteSaveGameStep", this.container.Instantiate<LoadRemoteSaveGameStep> ().GetSteps ());
			this.AddSteps (steps, "ResolveAccountConflictsStep", this.container.Instantiate<ResolveAccountConflictsStep> ().GetSteps ());
			steps.Add (this.TrackStep (AppLoadingStep.PlayerDataComplete));

			// Assets
			this.AddSteps (steps, "RessourcesStep", this.container.Instantiate<RessourcesStep> ().GetSteps ());
			this.AddSteps (steps, "InitSoundStep", this.container.Instantiate<InitSoundStep> ().GetSteps ());
			this.AddSteps (steps, "InitLocaStep", this.container.Instantiate<InitLocaStep> ().GetSteps ());
			this.AddSteps (steps, "ParseBalancingStep", this.container.Instantiate<ParseBalancingStep> ().GetSteps ());
			steps.Add (this.TrackStep (AppLoadingStep.AssetLoadingComplete));

			// Game
			steps.Add (this.TrackStep (AppLoadingStep.InitGame));
			this.AddSteps (steps, "InitProductsStep", this.container.Instantiate<InitProductsStep> ().GetSteps ());
			this.AddSteps (steps, "InitGameSystemsStep", this.container.Instantiate<InitGameSystemsStep> ().GetSteps ());
			this.AddSteps (steps, "LoadGooglePlayAchievementsStep", this.container.Instantiate<LoadGooglePlayAchievementsStep> ().GetSteps ());
			steps.Add (this.TrackStep (AppLoadingStep.InitGameComplete));

			steps.Add (this.GameLoaded ());
			return steps;
		}

		private void AddSteps(List<IEnumerator> steps, string stepName, List<IEnumerator> stepEnumerators)
		{
			steps.Add (this.LogStep (stepName));
			steps.AddRange (stepEnumerators);
		}

		private IEnumerator LogStep(string stepName)
		{
			Debug.Log ("Loading step: " + stepName);
			yield break;
		}

		private IEnumerator TrackStep(AppLoadingStep appLoadingStep)
		{
			this.trackingService.TrackAppLoading (appLoadingStep);
			yield break;
		}

		private IEnumerator GameLoaded()
		{
			this.applicationService.SetFrameRate (TargetFrameRate);
			this.applicationService.StartSession ();

			this.openScreenSignal.Fire (new OpenScreenSignal.Parameter (ScreenNameEnum.MapScreen, null));
			this.HideLoadingScreen ();

			this.applicationGameLoadedSignal.Fire ();

			// A lesson that qualifies starts on the map, and the update overlay opens above it.
			this.lessonService.CheckLessons ();
			this.CheckVersion ();

			float loadingTime = Time.realtimeSinceStartup - this.startTime;
			this.trackingService.TrackAppStart (loadingTime);
			Debug.Log ("Game loaded in " + loadingTime.ToString ("0.0", System.Globalization.CultureInfo.InvariantCulture) + " s");
			yield break;
		}

		/// <summary>
		/// A version code below MinVersion or listed in InvalidVersions asks the player to update.
		/// Without title data (no PlayFab login) nothing is checked.
		/// </summary>
		private void CheckVersion()
		{
			TitelDataAppInfo appInfo = this.titleDataService.TitelDataAppInfo;
			if (appInfo == null) {
				return;
			}

			int versionCode = VersionHelper.GetVersionCode (Application.version);
			if (versionCode < appInfo.MinVersion || (appInfo.InvalidVersions != null && appInfo.InvalidVersions.Contains (versionCode))) {
				Debug.LogWarning ("Client version " + versionCode + " is outdated. Min version: " + appInfo.MinVersion);
				this.trackingService.TrackOldVersion ();
				this.openOverlaySignal.Fire (new OpenOverlaySignal.Parameter (OverlayNameEnum.UpdateClientOverlay));
			}
		}

		/// <summary>
		/// The scene's loading screen (switched on by ShowLoadingScreen) covers the loading steps
		/// and is switched off once the home screen is open.
		/// </summary>
		private void HideLoadingScreen()
		{
			LoadingScreen loadingScreen = Object.FindObjectOfType<LoadingScreen> ();
			if (loadingScreen != null) {
				loadingScreen.gameObject.SetActive (false);
			}
		}
	}
}
