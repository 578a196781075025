/*
 * Looks up asset bundles by name in LoadedBundles and loads typed assets from them. When
 * IsSimulated is set, LoadAsset returns null and UnloadAssetBundle does nothing. A name with no
 * entry gives null, and loading from it logs an error.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletec
{
  public class AssetBundleService
  {
    public bool IsSimulated = false;
    public Dictionary<string, AssetBundle> LoadedBundles = new Dictionary<string, AssetBundle>();

    public AssetBundle GetAssetBundle(string assetBundleName)
    {
      AssetBundle assetBundle;
      // TryGetValue leaves the out value null when there is no entry, so an unknown name returns
      // null.
      LoadedBundles.TryGetValue(assetBundleName, out assetBundle);
      return assetBundle;
    }

    public T LoadAsset<T>(string assetBundleName, string assetName) where T : Object
    {
      if (IsSimulated)
      {
        return null;
      }
      else
      {
        return LoadAssetFromBundle<T>(assetBundleName, assetName);
      }
    }

    private T LoadAssetFromBundle<T>(string assetBundleName, string assetName) where T : Object
    {
      var assetBundle = GetAssetBundle(assetBundleName);
      if (assetBundle == null)
      {
        Debug.LogError(assetBundleName + " is not loaded");
        return null;
      }
      else
      {
        return assetBundle.LoadAsset<T>(assetName);
      }
    }

    public void UnloadAssetBundle(string assetBundleName)
    {
      if (!IsSimulated)
      {
        var assetBundle = GetAssetBundle(assetBundleName);
        if (assetBundle != null)
        {
          // Passing true to Unload also unloads the objects already loaded from this bundle, not
          // just the bundle data.
          assetBundle.Unload(true);
        }
      }
    }
  }
}
