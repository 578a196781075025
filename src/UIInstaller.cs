/*
 * Puts the UI's shared state and message types into a Zenject container: one UIModel, and the
 * signals through which UI code opens and closes screens, panels, popups and overlays and hears
 * about them.
 */
using Zenject;

namespace Briletec
{
    /// <summary>
    /// Binds the shared UIModel and declares every signal of UISignals.cs. The layer controllers
    /// that answer these signals are components of the scene's UI root, not bindings.
    /// </summary>
    public class UIInstaller : Installer<UIInstaller>
    {
        public override void InstallBindings()
        {
            // AsSingle gives every injection of UIModel from this container, or from a container
            // below it, the same instance, so state one controller writes is what the others read.
            Container.Bind<UIModel>().AsSingle();

            // A signal type has to be declared before anything resolves, fires or listens to it.
            // The order of these declarations does not matter.
            Container.DeclareSignal<OpenScreenSignal>();
            Container.DeclareSignal<OpenPopupSignal>();
            Container.DeclareSignal<CloseAllPopupsSignal>();
            Container.DeclareSignal<PopupWasOpenedSignal>();
            Container.DeclareSignal<PopupWasClosedSignal>();
            Container.DeclareSignal<FullscreenPopupCountChangedSignal>();
            Container.DeclareSignal<TapOnPopupBackgroundSignal>();
            Container.DeclareSignal<SetPanelControllerVisibleSignal>();
            Container.DeclareSignal<OpenPanelSignal>();
            Container.DeclareSignal<OpenPanelsSignal>();
            Container.DeclareSignal<CloseAllPanelSignal>();
            Container.DeclareSignal<OpenOverlaySignal>();
            Container.DeclareSignal<CloseOverlaySignal>();
            Container.DeclareSignal<CloseAllOverlaysSignal>();
            Container.DeclareSignal<FullscreenFadeSignal>();
            Container.DeclareSignal<ShowOverlayTextSignal>();
            Container.DeclareSignal<EnableClickBlockerSignal>();
            Container.DeclareSignal<ShowVignetteSignal>();
            Container.DeclareSignal<FullscreenDialogHeaderSignalChanged>();
            Container.DeclareSignal<BackButtonSignal>();
        }
    }
}
