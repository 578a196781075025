/*
 * Base view that manages a list of child views of type T. On Awake it collects the T views already
 * under it, including inactive ones, and hides them all. LoadUIView builds more views through
 * prefabFactory and parents them here. Subclasses show views with EnableUiView and hide them with
 * the Deactivate methods, which act only on views held in viewList.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Briletec
{
    public class UILayerController<T> : UIView where T : UIView
    {
        protected readonly List<T> viewList = new List<T>();

        private void Awake()
        {
            // Passing true includes inactive children, so prefabs that start hidden are still
            // tracked.
            var existingViews = gameObject.GetComponentsInChildren<T>(true);

            foreach (var view in existingViews)
            {
                viewList.Add(view);
            }

            DeactivateAllViews();
        }

        protected T LoadUIView(string assetBundleName, string viewNameToLoad)
        {
            var viewGameObject = prefabFactory.Create(assetBundleName, viewNameToLoad);
            // Passing false keeps the prefab's local layout instead of preserving its world
            // position.
            viewGameObject.transform.SetParent(gameObject.transform, false);

            var view = viewGameObject.GetComponent<T>();
            viewList.Add(view);

            return view;
        }
        
        protected void EnableUiView(UIView viewToOpen)
        {
            viewToOpen.EnableView();
            // EnableView runs on the view first, then on every UIView below it.
            viewToOpen.EnableChildViews();
        }

        protected void DeactivateAllViewsBut(string[] viewsToKeep)
        {
            foreach (var view in viewList)
            {
                // Views that are already inactive are skipped. A view stays visible when its
                // ViewName equals any entry in viewsToKeep.
                if (view.isActiveAndEnabled)
                {
                    var containsView = viewsToKeep.Any(viewNameToKeep => viewNameToKeep == view.ViewName);

                    if (!containsView)
                    {
                        view.gameObject.SetActive(false);
                    }
                }
            }
        }

        protected void DeactivateAllViews()
        {
            foreach (var view in viewList)
            {
                // Only views whose own active flag is set are switched off.
                if (view.gameObject.activeSelf)
                {
                    view.gameObject.SetActive(false);
                }
            }
        }
    }
}
