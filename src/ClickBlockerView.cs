/*
 * Shows or hides a full-screen click blocker whenever EnableClickBlockerSignal fires. The signal's
 * properties set the blocker's visibility, its background alpha and whether the loading circle
 * shows. The listener is added in Awake and removed in OnDestroy, and the blocker starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class ClickBlockerView : MonoBehaviour
    {
        public GameObject ClickBlocker;
        public Image Background;
        public GameObject LoadingCircle;

        [Inject]
        EnableClickBlockerSignal enableClickBlockerSignal;

        void Awake()
        {
            enableClickBlockerSignal.Listen(OnEnableClickBlocker);
            ClickBlocker.SetActive(false);
        }

        void OnEnableClickBlocker(EnableClickBlockerSignal.ClickBlockerProperties clickBlockerProperties)
        {
            ClickBlocker.SetActive(clickBlockerProperties.Enabled);
            Background.color = Background.color.SetAlpha(clickBlockerProperties.Alpha);
            LoadingCircle.SetActive(clickBlockerProperties.ShowLoadingCircle);
        }

        void OnDestroy()
        {
            // Removing the listener keeps the signal from calling into this view after it is
            // destroyed.
            enableClickBlockerSignal.Unlisten(OnEnableClickBlocker);
        }
    }
}
