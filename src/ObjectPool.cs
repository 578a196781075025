using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Briletec
{
    /// <summary>
    /// Reuses instances made by the PrefabFactory. A returned object is switched off and parked
    /// under the pool until it is asked for again under the same bundle and prefab name.
    /// </summary>
    public class ObjectPool : MonoBehaviour
    {
        [Inject]
        private PrefabFactory prefabFactory;

        /// <summary>
        /// Returned objects waiting for reuse, by bundle and prefab name.
        /// </summary>
        private readonly Dictionary<string, List<GameObject>> freeObjects = new Dictionary<string, List<GameObject>>();

        /// <summary>
        /// The bundle and prefab name of every object the pool has made, so a returned object
        /// finds its list.
        /// </summary>
        private readonly Dictionary<GameObject, string> pooledObjectKeys = new Dictionary<GameObject, string>();

        /// <summary>
        /// The object comes back active and still parented under the pool; callers parent it
        /// themselves.
        /// </summary>
        public GameObject GetPooledObject(string assetBundleName, string prefabName)
        {
            string key = assetBundleName + "/" + prefabName;
            GameObject pooledObject = null;

            List<GameObject> freeList;
            if (freeObjects.TryGetValue(key, out freeList))
            {
                // Objects destroyed together with a former parent are skipped.
                while (pooledObject == null && freeList.Count > 0)
                {
                    pooledObject = freeList[freeList.Count - 1];
                    freeList.RemoveAt(freeList.Count - 1);
                }
            }

            if (pooledObject == null)
            {
                pooledObject = prefabFactory.Create(assetBundleName, prefabName);
                pooledObjectKeys[pooledObject] = key;
            }
            else
            {
                pooledObject.SetActive(true);
            }

            return pooledObject;
        }

        /// <summary>
        /// Like GetPooledObject; the effect goes back to the pool by itself once its particle
        /// system has finished.
        /// </summary>
        public GameObject GetPooledParticle(string assetBundleName, string particleName)
        {
            GameObject pooledParticle = GetPooledObject(assetBundleName, particleName);
            StartCoroutine(ReturnWhenFinished(pooledParticle));
            return pooledParticle;
        }

        /// <summary>
        /// An object the pool did not make has no list to go back to and is destroyed.
        /// </summary>
        public void ReturnPooledObject(GameObject pooledObject)
        {
            string key;
            if (!pooledObjectKeys.TryGetValue(pooledObject, out key))
            {
                Destroy(pooledObject);
                return;
            }

            pooledObject.SetActive(false);
            pooledObject.transform.SetParent(transform, false);

            List<GameObject> freeList;
            if (!freeObjects.TryGetValue(key, out freeList))
            {
                freeList = new List<GameObject>();
                freeObjects[key] = freeList;
            }

            // An object returned twice is listed once, so it is never handed out twice.
            if (!freeList.Contains(pooledObject))
            {
                freeList.Add(pooledObject);
            }
        }

        /// <summary>
        /// Returns every direct child of the parent that came from the pool; other children, such
        /// as a fixed header, stay.
        /// </summary>
        public void ReturnAllPooledClildren(GameObject parent)
        {
            var pooledChildren = new List<GameObject>();

            foreach (Transform child in parent.transform)
            {
                if (pooledObjectKeys.ContainsKey(child.gameObject))
                {
                    pooledChildren.Add(child.gameObject);
                }
            }

            foreach (var pooledChild in pooledChildren)
            {
                ReturnPooledObject(pooledChild);
            }
        }

        /// <summary>
        /// The caller starts the effect after taking it, so the check begins on the next frame.
        /// An effect destroyed with its parent in the meantime is dropped.
        /// </summary>
        private IEnumerator ReturnWhenFinished(GameObject pooledParticle)
        {
            ParticleSystem particleSystem = pooledParticle.GetComponent<ParticleSystem>();

            do
            {
                yield return null;
            }
            while (particleSystem != null && particleSystem.IsAlive());

            if (pooledParticle != null)
            {
                ReturnPooledObject(pooledParticle);
            }
        }
    }
}
