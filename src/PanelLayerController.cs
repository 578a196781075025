using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Zenject;

namespace Briletec
{
    /// <summary>
    /// Shows the panels named by OpenPanelsSignal and OpenPanelSignal, hides them all while the
    /// tutorial asks for it, and shows the fullscreen dialog header.
    /// </summary>
    public class PanelLayerController : UILayerController<PanelView>
    {
        /// <summary>
        /// Optional, like the counter text of the notification badges: without it the header is
        /// only kept in UIModel.
        /// </summary>
        public TextMeshProUGUI HeaderText;

        [Inject]
        private SetPanelControllerVisibleSignal setPanelControllerVisibleSignal;

        [Inject]
        private FullscreenDialogHeaderSignalChanged fullscreenDialogHeaderSignalChanged;

        /// <summary>
        /// Names of the panels that should be shown. They are kept while the panels are hidden, so
        /// showing them again restores the last requested set.
        /// </summary>
        private readonly List<string> activePanelNames = new List<string>();

        private bool panelsVisible = true;

        /// <summary>
        /// Subscribed on injection, since Awake of an added component runs before it.
        /// </summary>
        [Inject]
        private void ListenToSignals()
        {
            openPanelSignal.Listen(OnOpenPanel);
            openPanelsSignal.Listen(OnOpenPanels);
            closeAllPanelSignal.Listen(OnCloseAllPanel);
            setPanelControllerVisibleSignal.Listen(OnSetPanelControllerVisible);
            fullscreenDialogHeaderSignalChanged.Listen(OnFullscreenDialogHeaderChanged);
        }

        /// <summary>
        /// Adds one panel to those shown; the others stay.
        /// </summary>
        private void OnOpenPanel(OpenPanelSignal.Parameter parameter)
        {
            var panelName = parameter.PanelNameEnum.ToString();

            if (!activePanelNames.Contains(panelName))
            {
                activePanelNames.Add(panelName);
            }

            ShowActivePanels();
        }

        /// <summary>
        /// Replaces the shown panels. The names are copied, since screens clear and refill the
        /// list they pass.
        /// </summary>
        private void OnOpenPanels(List<PanelNameEnum> panels)
        {
            activePanelNames.Clear();

            foreach (var panel in panels)
            {
                activePanelNames.Add(panel.ToString());
            }

            ShowActivePanels();
        }

        private void OnCloseAllPanel()
        {
            activePanelNames.Clear();
            DeactivateAllViews();
        }

        /// <summary>
        /// The tutorial sends true on every step, so only a change of state is acted on.
        /// </summary>
        private void OnSetPanelControllerVisible(SetPanelControllerVisibleSignal.Parameter parameter)
        {
            if (parameter.Visible != panelsVisible)
            {
                panelsVisible = parameter.Visible;

                if (panelsVisible)
                {
                    ShowActivePanels();
                }
                else
                {
                    DeactivateAllViews();
                }
            }
        }

        private void OnFullscreenDialogHeaderChanged(string header)
        {
            if (HeaderText != null)
            {
                HeaderText.text = header;
            }
        }

        /// <summary>
        /// Panels no longer named are disabled first, then each named panel that is not shown yet
        /// is enabled; a panel already shown keeps its state.
        /// </summary>
        private void ShowActivePanels()
        {
            if (!panelsVisible)
            {
                return;
            }

            DeactivateAllViewsBut(activePanelNames.ToArray());

            foreach (var panelName in activePanelNames.ToArray())
            {
                var panelView = viewList.Find(view => view.ViewName == panelName);

                if (panelView == null)
                {
                    panelView = LoadUIView("ui", panelName);
                    if (panelView == null)
                    {
                        // LoadUIView keeps a null entry for a prefab without a panel; it is
                        // dropped so later passes over the list do not meet it.
                        viewList.Remove(null);
                        Debug.LogWarning("PanelLayerController: the ui bundle holds no panel view " + panelName + "; it is not shown");
                        continue;
                    }

                    EnableUiView(panelView);
                }
                else if (!panelView.gameObject.activeSelf)
                {
                    panelView.gameObject.SetActive(true);
                    EnableUiView(panelView);
                }
            }
        }
    }
}
