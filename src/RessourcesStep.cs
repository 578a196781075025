/*
 * Builds the list of coroutines that load the local asset bundles from StreamingAssets, for a
 * caller to run. In the editor, the bundle service is marked simulated and the list comes back
 * empty, so no bundles load and no completion event fires. Each loader stores its bundle in
 * LoadedBundles.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Zenject;

namespace Briletec
{
	public class RessourcesStep
	{
		[Inject]
		private AssetBundleService assetBundleService;

		[Inject]
		private TrackingService trackingService;

		public List<IEnumerator> GetSteps()
		{
			// Every call to GetSteps resets IsSimulated based on whether the app runs in the
			// editor.
			assetBundleService.IsSimulated = Application.isEditor;
			List<IEnumerator> steps = new List<IEnumerator>();

			if (!assetBundleService.IsSimulated)
			{
				steps.Add(LoadLocalAssetBundleAsync("localisation"));
				steps.Add(LoadLocalAssetBundleAsync("balancingdefinitions"));
				steps.Add(LoadLocalAssetBundleAsync("contentimages"));
				steps.Add(LoadLocalAssetBundleAsync("ui"));
				steps.Add(LoadLocalAssetBundleAsync("sound"));
				// Finished is last, so when the list runs in order the tracking event follows all
				// five loads, including any that failed.
				steps.Add(Finished());
			}
			return steps;
		}

		private IEnumerator Finished()
		{
			trackingService.TrackAppLoading(AppLoadingStep.AssetLoadingAssetBundleComplete);
			yield break;
		}

		private IEnumerator LoadLocalAssetBundleAsync(string assetbundleName)
		{
			Debug.Log("load AssetBundle: " + assetbundleName);

			if (assetBundleService.LoadedBundles.ContainsKey(assetbundleName))
			{
				Debug.LogWarning("AssetBundle: " + assetbundleName + " already loaded");
				yield break;
			}

			string path = GetPlatformSpecificStreamingAssetsPath(assetbundleName);

			AssetBundleCreateRequest bundleLoadRequest = AssetBundle.LoadFromFileAsync(path);
			yield return bundleLoadRequest;

			AssetBundle bundle = bundleLoadRequest.assetBundle;
			if (bundle == null)
			{
				Debug.LogError("Failed to load AssetBundle: " + assetbundleName);
				yield break;
			}

			// The key is bundle.name, which can differ from the requested name, while the
			// ContainsKey check above uses the requested name.
			assetBundleService.LoadedBundles[bundle.name] = bundle;
		}

		/// <summary>
		/// Return the absolute path of the game resources located in
		/// the StreamingAssets folder.
		/// </summary>
		private static string GetPlatformSpecificStreamingAssetsPath(string assetbundleName)
		{
			// For example, on Android with "ui" this gives the streaming assets path followed by
			// /AssetBundles/Android/ui.
			string path = Application.streamingAssetsPath + "/AssetBundles/" + Application.platform + "/" + assetbundleName;
			return path;
		}
	}
}
