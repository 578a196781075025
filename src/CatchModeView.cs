/*
 * Turns the catch-mode view on and off, starting the camera zoom-in when shown, and attaches an
 * environment-specific theme prefab under the theme layer.
 */
namespace Briletec
{
    using UnityEngine;
    using Zenject;

    public class CatchModeView : MonoBehaviour
    {
        [Inject]
        private PrefabFactory prefabFactory;
        public CatchModeCamera CatchModeCamera;
        public FishView Fish;
        public FishingLineScript FishingLine;
        public GameObject ThemeLayer;

        public void Show()
        {
            base.gameObject.SetActive(true);
            this.CatchModeCamera.StartZoomIn();
        }

        public void InitEnvironment(EnvironmentCategoryEnum environmentCategory)
        {
            // Enum concatenation uses the value's name, so each environment category maps to a
            // prefab named after it.
            GameObject theme = this.prefabFactory.Create("ui", "CatchModeTheme_" + environmentCategory);
            if (theme != null)
            {
                // Passing false keeps the prefab's local position, rotation and scale relative to
                // the theme layer.
                theme.transform.SetParent(this.ThemeLayer.transform, false);
            }
        }

        public void Hide()
        {
            base.gameObject.SetActive(false);
        }
    }
}
