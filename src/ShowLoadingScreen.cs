/*
 * Activates the LoadingScreen found among this object's children, including inactive ones, as soon
 * as this object wakes.
 */
using UnityEngine;

namespace Briletec {

    public class ShowLoadingScreen : MonoBehaviour {
        
        private void Awake()
        {
            var loadingScreenGameObject = this.GetComponentInChildren<LoadingScreen>(true).gameObject;
            loadingScreenGameObject.SetActive(true);
        }

    }

}
