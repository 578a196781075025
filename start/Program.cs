// The game's start: does the engine's part for the game's scene (contexts, scene objects, frame loop) and nothing more.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;
using Object = UnityEngine.Object;

namespace Briletec.Start
{
	/// <summary>
	/// Boots the game the way the engine opens its scene: a project context with ProjectInstaller
	/// that survives scene loads, a scene context with MainInstaller, the objects the scene holds,
	/// then Initialize (InitializationSequence runs the loading steps). The frame loop is driven by
	/// RunFrames / RunSeconds. The tests boot through the same code.
	/// </summary>
	public static class Game
	{
		/// <summary>Game time of one frame in seconds.</summary>
		public const float FrameTime = 0.1f;

		public static Context ProjectContext { get; private set; }
		public static Context SceneContext { get; private set; }

		public static DiContainer ProjectContainer { get { return ProjectContext.Container; } }
		public static DiContainer SceneContainer { get { return SceneContext.Container; } }

		/// <summary>True once the current scene fired ApplicationGameLoadedSignal.</summary>
		public static bool IsLoaded { get; private set; }

		/// <summary>How often the scene was built since Boot (1 after Boot, +1 per LoadScene).</summary>
		public static int SceneBuildCount { get; private set; }

		public static void Boot()
		{
			EngineLoop.Reset ();
			IsLoaded = false;
			SceneBuildCount = 0;

			ProjectContext = Context.Create ("ProjectContext", null, typeof(ProjectInstaller));
			Object.DontDestroyOnLoad (ProjectContext.gameObject);
			ProjectContext.Initialize ();

			// SceneManager.LoadScene (language change, long absence) destroys the scene and asks
			// for it to be built again under the kept project context.
			SceneManager.SceneBuilder = BuildScene;
			BuildScene (SceneManager.GetActiveScene ().name);
		}

		private static void BuildScene(string sceneName)
		{
			IsLoaded = false;
			SceneBuildCount++;

			// As the engine loads the scene file before the scene context installs, the scene's
			// objects exist first; the UI roots stay switched off until they are injected.
			GameObject canvas = CreateSceneObjects ();

			SceneContext = Context.Create ("SceneContext", ProjectContainer, typeof(MainInstaller));
			SceneContext.Container.Resolve<ApplicationGameLoadedSignal> ().Listen (OnGameLoaded);

			foreach (MonoBehaviour behaviour in canvas.GetComponentsInChildren<MonoBehaviour> (true)) {
				SceneContext.Container.Inject (behaviour);
			}
			canvas.SetActive (true);

			SceneContext.Initialize ();
		}

		private static void OnGameLoaded()
		{
			IsLoaded = true;
		}

		/// <summary>
		/// What the scene file holds besides the contexts: the camera, the loading screen and the
		/// UI roots (returned switched off). SoundService and its mixer come from SoundInstaller.
		/// </summary>
		private static GameObject CreateSceneObjects()
		{
			GameObject cameraObject = new GameObject ("Main Camera");
			cameraObject.AddComponent<Camera> ();
			cameraObject.tag = "MainCamera";

			CreateLoadingScreen ();

			GameObject canvas = new GameObject ("Canvas");
			canvas.SetActive (false);
			canvas.AddComponent<Canvas> ();
			AddChild<ScreenLayerController> (canvas);
			AddChild<PanelLayerController> (canvas);
			AddChild<PopupLayerController> (canvas);
			AddChild<OverlayLayerController> (canvas);
			AddChild<TouchDispatcher> (canvas);
			return canvas;
		}

		private static T AddChild<T>(GameObject parent) where T : Component
		{
			GameObject child = new GameObject (typeof(T).Name);
			child.transform.SetParent (parent.transform, false);
			return child.AddComponent<T> ();
		}

		/// <summary>
		/// The loading screen sits switched off below an object with ShowLoadingScreen, which
		/// switches it on when the scene wakes; InitializationSequence hides it once loaded.
		/// </summary>
		private static void CreateLoadingScreen()
		{
			GameObject root = new GameObject ("LoadingCanvas");

			GameObject screen = new GameObject ("LoadingScreen");
			screen.transform.SetParent (root.transform, false);
			screen.SetActive (false);
			LoadingScreen loadingScreen = screen.AddComponent<LoadingScreen> ();

			GameObject versionText = new GameObject ("VersionText");
			versionText.transform.SetParent (screen.transform, false);
			loadingScreen.VersionText = versionText.AddComponent<TMPro.TextMeshProUGUI> ();

			root.AddComponent<ShowLoadingScreen> ();
		}

		public static T Resolve<T>()
		{
			return SceneContainer.Resolve<T> ();
		}

		public static void RunFrames(int frames, float deltaTime = FrameTime)
		{
			for (int i = 0; i < frames; i++) {
				EngineLoop.Step (deltaTime);
			}
		}

		public static void RunSeconds(float seconds, float deltaTime = FrameTime)
		{
			RunFrames ((int)Math.Ceiling (seconds / deltaTime - 0.0001f), deltaTime);
		}

		/// <summary>
		/// Runs frames until the game is loaded or the game time passes the timeout.
		/// </summary>
		public static bool RunUntilLoaded(float timeoutSeconds, float deltaTime = FrameTime)
		{
			float elapsed = 0f;
			while (!IsLoaded && elapsed < timeoutSeconds) {
				EngineLoop.Step (deltaTime);
				elapsed += deltaTime;
			}
			return IsLoaded;
		}
	}

	public static class Program
	{
		private const float LoadTimeoutSeconds = 120f;
		private const float DefaultSecondsAfterLoad = 3f;

		/// <summary>
		/// Boots, runs until the game is loaded and the given seconds more (first argument,
		/// default 3), pauses the application so the save is written, and exits 0. Exits 1 when the
		/// game does not load within 120 s game time.
		/// </summary>
		public static int Main(string[] args)
		{
			float secondsAfterLoad = DefaultSecondsAfterLoad;
			if (args.Length > 0 && !float.TryParse (args [0], NumberStyles.Float, CultureInfo.InvariantCulture, out secondsAfterLoad)) {
				Console.Error.WriteLine ("Usage: Briletec.Start [seconds to run after loading, default " + DefaultSecondsAfterLoad + "]");
				return 2;
			}

			Game.Boot ();

			if (!Game.RunUntilLoaded (LoadTimeoutSeconds)) {
				Console.Error.WriteLine ("The game did not finish loading within " + LoadTimeoutSeconds + " s of game time.");
				foreach (Exception exception in EngineLoop.Exceptions) {
					Console.Error.WriteLine (exception);
				}
				return 1;
			}

			Game.RunSeconds (secondsAfterLoad);

			EngineLoop.SendApplicationPause (true);
			Game.RunFrames (1);
			Console.WriteLine ("Application paused after " + secondsAfterLoad.ToString (CultureInfo.InvariantCulture) + " s; exit.");
			return 0;
		}
	}
}
