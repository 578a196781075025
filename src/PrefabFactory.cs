/*
 * Loads a GameObject asset by bundle and name, then instantiates it through the Zenject container
 * so the new instance can receive injection. PrefabFactory is a Zenject factory with the same
 * two-string signature.
 */
using UnityEngine;
using Object = UnityEngine.Object;

namespace Briletec {
    public class PrefabFactory : Zenject.Factory<string, string, GameObject> {}
    
    public class CustomPrefabFactory : Zenject.IFactory<string, string, GameObject> {
        [Zenject.Inject] private AssetBundleService assetBundleService;
        [Zenject.Inject] private Zenject.DiContainer diContainer;
        
        public GameObject Create(string assetBundleName, string name) {   
            GameObject asset = assetBundleService.LoadAsset<GameObject>(assetBundleName, name);
            return diContainer.InstantiatePrefab(asset);
        }
    }
}
