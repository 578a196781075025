/*
 * Base MonoBehaviour for UI views. It receives injected factories, signals, the shared UIModel and
 * services for subclasses to use. It defines the virtual hooks EnableView, DisableView and
 * OnUpdateEverySecond. EnableChildViews runs EnableView on every UIView below this one. When Unity
 * disables the object, DisableView runs on the view and its children; on destroy it runs only on
 * the view itself. After OnApplicationQuit sets isApplicationQuitting, these teardown hooks are
 * skipped.
 */
using System;
using UnityEngine;
using Zenject;

namespace Briletec
{
    public class UIView : MonoBehaviour
    {
        /// <summary>
        /// Nothing in this class assigns viewName. ViewName returns whatever a subclass stores, and
        /// UILayerController matches views by it.
        /// </summary>
        protected string viewName;
        protected bool isApplicationQuitting;

        [Inject]
        protected PrefabFactory prefabFactory;

        [Inject]
        protected ObjectPool objectPool;

        [Inject]
        protected IconFactory iconFactory;

        [Inject]
        protected StringFactory stringFactory;

        [Inject]
        protected OpenScreenSignal openScreenSignal;

        [Inject]
        protected OpenPopupSignal openPopupSignal;

        [Inject]
        protected CloseAllPopupsSignal closeAllPopupsSignal;

        [Inject]
        protected OpenPanelSignal openPanelSignal;

        [Inject]
        protected OpenPanelsSignal openPanelsSignal;

        [Inject]
        protected CloseAllPanelSignal closeAllPanelSignal;

        [Inject]
        protected OpenOverlaySignal openOverlaySignal;

        [Inject]
        protected CloseOverlaySignal closeOverlaySignal;

        [Inject]
        protected CloseAllOverlaysSignal closeAllOverlaysSignal;

        [Inject]
        protected UIModel uiModel;

        [Inject]
        protected SoundService soundService;

        [Inject]
        protected CoroutineRunner coroutineRunner;

        [Inject]
        private UpdateEverySecondSignal updateEverySecondSignal;

        public string ViewName
        {
            get { return viewName; }
        }

        protected void InvokeNextFrame(Action action)
        {
            coroutineRunner.InvokeNextFrame(action);
        }

        protected void StartUpdateEverySecond()
        {
            // Listening with the virtual method means a subclass override is what runs. OnDisable
            // and OnDestroy do not unlisten, so each Start needs its own Stop.
            updateEverySecondSignal.Listen(OnUpdateEverySecond);
        }

        protected void StopUpdateEverySecond()
        {
            updateEverySecondSignal.Unlisten(OnUpdateEverySecond);
        }

        protected virtual void OnUpdateEverySecond()
        {
        }

        public virtual void EnableView()
        {
        }

        protected virtual void DisableView()
        {
        }

        public void EnableChildViews()
        {
            // The results include this component itself and inactive children, which is why the
            // view skips itself.
            var views = GetComponentsInChildren<UIView>(true);

            foreach (var view in views)
            {
                if (view != this)
                {
                    view.EnableView();
                }
            }
        }

        protected void DisableChildViews()
        {
            // During application quit, child teardown is skipped, just as OnDisable skips its own
            // teardown.
            if (!isApplicationQuitting)
            {
                var views = GetComponentsInChildren<UIView>(true);

                foreach (var view in views)
                {
                    if (view != this)
                    {
                        view.DisableView();
                    }
                }
            }
        }

        private void OnApplicationQuit()
        {
            isApplicationQuitting = true;
        }

        private void OnDisable()
        {
            if (!isApplicationQuitting)
            {
                // A child that was active also gets its own OnDisable, and then its parent's
                // DisableChildViews calls it again. DisableView overrides can therefore run more
                // than once for a single deactivation.
                DisableView();
                DisableChildViews();
            }
        }

        private void OnDestroy()
        {
            if (!isApplicationQuitting)
            {
                // Destroying an active view runs OnDisable first, so DisableView can run again
                // here. Children are not visited, because they receive their own OnDestroy.
                DisableView();
            }
        }
    }
}
