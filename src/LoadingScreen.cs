/*
 * Writes the application version, prefixed with "V ", into the loading screen's text on Awake.
 */
using TMPro;
using UnityEngine;
using Zenject;

namespace Briletec {

    public class LoadingScreen : MonoBehaviour {

        public TextMeshProUGUI VersionText;

        private void Awake()
        {
            this.VersionText.text = "V " + Application.version;
        }

    }

}
