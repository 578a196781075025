/*
 * Declares the Zenject signal types that the UI uses to request screens, popups, panels, overlays,
 * fades, click blockers and vignettes, and to report popup and header changes. Each class names
 * itself as the last type argument. Most carry a nested Parameter whose readonly fields are set
 * once in its constructor. Signals without a payload only mark the event, and a few carry a string
 * or a list directly.
 */
using Zenject;

namespace Briletec
{
    public class OpenScreenSignal : Signal<OpenScreenSignal.Parameter, OpenScreenSignal>
    {
        public class Parameter
        {
            public readonly ScreenNameEnum ScreenNameEnum;
            public readonly IScreenProperties ScreenProperties;

            /// <summary>
            /// Properties default to null, so a screen that needs no extra data is opened with just
            /// its enum.
            /// </summary>
            public Parameter(ScreenNameEnum screenNameEnum, IScreenProperties screenProperties = null)
            {
                ScreenNameEnum = screenNameEnum;
                ScreenProperties = screenProperties;
            }
        }
    }

    public class OpenPopupSignal : Signal<OpenPopupSignal.Parameter, OpenPopupSignal>
    {
        public class Parameter
        {
            public readonly PopupNameEnum PopupNameEnum;
            public readonly IPopupProperties PopupProperties;

            /// <summary>
            /// As with screens, popup properties are optional and default to null.
            /// </summary>
            public Parameter(PopupNameEnum popupNameEnum, IPopupProperties popupProperties = null)
            {
                PopupNameEnum = popupNameEnum;
                PopupProperties = popupProperties;
            }
        }
    }

    /// <summary>
    /// Carries no payload; the request targets every open popup.
    /// </summary>
    public class CloseAllPopupsSignal : Signal<CloseAllPopupsSignal>
    {
    }

    /// <summary>
    /// Reports the opened popup by enum, together with whether it covers the whole screen.
    /// </summary>
    public class PopupWasOpenedSignal : Signal<PopupWasOpenedSignal.Parameter, PopupWasOpenedSignal>
    {
        public class Parameter
        {
            public readonly PopupNameEnum PopupNameEnum;
            public readonly bool IsFullscreenPopup;

            public Parameter(PopupNameEnum popupNameEnum, bool isFullscreenPopup)
            {
                PopupNameEnum = popupNameEnum;
                IsFullscreenPopup = isFullscreenPopup;
            }
        }
    }

    /// <summary>
    /// Unlike the open signal, closing identifies the popup by its view name string rather than by
    /// PopupNameEnum.
    /// </summary>
    public class PopupWasClosedSignal : Signal<PopupWasClosedSignal.Parameter, PopupWasClosedSignal>
    {
        public class Parameter
        {
            public readonly string ViewName;
            public readonly bool IsFullscreenPopup;

            public Parameter(string viewName, bool isFullscreenPopup)
            {
                ViewName = viewName;
                IsFullscreenPopup = isFullscreenPopup;
            }
        }
    }

    /// <summary>
    /// Carries the new total; UIModel fires it from its ActiveFullscreenPopups setter on every
    /// assignment.
    /// </summary>
    public class FullscreenPopupCountChangedSignal : Signal<FullscreenPopupCountChangedSignal.Parameter, FullscreenPopupCountChangedSignal>
    {
        public class Parameter
        {
            public readonly int Count;

            public Parameter(int count)
            {
                Count = count;
            }
        }
    }

    /// <summary>
    /// Its payload is a single string.
    /// </summary>
    public class TapOnPopupBackgroundSignal : Signal<string, TapOnPopupBackgroundSignal>
    {
    }

    /// <summary>
    /// Visible true shows the panel controller and false hides it.
    /// </summary>
    public class SetPanelControllerVisibleSignal : Signal<SetPanelControllerVisibleSignal.Parameter, SetPanelControllerVisibleSignal>
    {
        public class Parameter
        {
            public readonly bool Visible;

            public Parameter(bool visible)
            {
                Visible = visible;
            }
        }
    }

    public class OpenPanelSignal : Signal<OpenPanelSignal.Parameter, OpenPanelSignal>
    {
        public class Parameter
        {
            public readonly PanelNameEnum PanelNameEnum;

            public Parameter(PanelNameEnum panelNameEnum)
            {
                PanelNameEnum = panelNameEnum;
            }
        }
    }

    /// <summary>
    /// Carries a list of panels in one signal, where OpenPanelSignal carries one.
    /// </summary>
    public class OpenPanelsSignal : Signal<System.Collections.Generic.List<PanelNameEnum>, OpenPanelsSignal>
    {
    }

    public class CloseAllPanelSignal : Signal<CloseAllPanelSignal>
    {
    }

    public class OpenOverlaySignal : Signal<OpenOverlaySignal.Parameter, OpenOverlaySignal>
    {
        public class Parameter
        {
            public readonly OverlayNameEnum OverlayNameEnum;

            public Parameter(OverlayNameEnum overlayNameEnum)
            {
                OverlayNameEnum = overlayNameEnum;
            }
        }
    }

    /// <summary>
    /// Closes the single overlay named by the enum; CloseAllOverlaysSignal needs no name.
    /// </summary>
    public class CloseOverlaySignal : Signal<CloseOverlaySignal.Parameter, CloseOverlaySignal>
    {
        public class Parameter
        {
            public readonly OverlayNameEnum OverlayNameEnum;

            public Parameter(OverlayNameEnum overlayNameEnum)
            {
                OverlayNameEnum = overlayNameEnum;
            }
        }
    }

    public class CloseAllOverlaysSignal : Signal<CloseAllOverlaysSignal>
    {
    }

    /// <summary>
    /// Combines a direction from FaderView with a speed value.
    /// </summary>
    public class FullscreenFadeSignal : Signal<FullscreenFadeSignal.Parameter, FullscreenFadeSignal>
    {
        public class Parameter
        {
            public readonly FaderView.FadeDirection FadeDirection;
            public readonly float Speed;

            public Parameter(FaderView.FadeDirection fadeDirection, float speed)
            {
                FadeDirection = fadeDirection;
                Speed = speed;
            }
        }
    }

    /// <summary>
    /// Pairs the text to show with its colour.
    /// </summary>
    public class ShowOverlayTextSignal : Signal<ShowOverlayTextSignal.Parameter, ShowOverlayTextSignal>
    {
        public class Parameter
        {
            public readonly string Text;
            public readonly UnityEngine.Color Color;

            public Parameter(string text, UnityEngine.Color color)
            {
                Text = text;
                Color = color;
            }
        }
    }

    /// <summary>
    /// Two shared presets are provided. ShowLoadingCircleProperties enables the blocker at alpha
    /// 0.5 with the loading circle. HideClickBlockerProperties disables it, with alpha 0 and no
    /// circle from the defaults. Each preset is a single instance with writable fields, so a
    /// changed field is seen by every later sender.
    /// </summary>
    public class EnableClickBlockerSignal : Signal<EnableClickBlockerSignal.ClickBlockerProperties, EnableClickBlockerSignal>
    {
        public static ClickBlockerProperties ShowLoadingCircleProperties =
            new ClickBlockerProperties(true, 0.5f, true);

        public static ClickBlockerProperties HideClickBlockerProperties =
            new ClickBlockerProperties(false);

        public class ClickBlockerProperties
        {
            public bool Enabled;
            public float Alpha;
            public bool ShowLoadingCircle;

            /// <summary>
            /// Alpha defaults to 0 and the circle to off, so passing only false is enough to turn
            /// the blocker off.
            /// </summary>
            public ClickBlockerProperties(bool enabled, float alpha = 0, bool showLoadingCircle = false)
            {
                Enabled = enabled;
                Alpha = alpha;
                ShowLoadingCircle = showLoadingCircle;
            }
        }
    }
    
    public class ShowVignetteSignal : Signal<ShowVignetteSignal.VignetteProperties, ShowVignetteSignal>
    {
        /// <summary>
        /// Has no constructor: fields are set by an object initializer, and any left unset keep
        /// their defaults of false, zero or the default Color.
        /// </summary>
        public class VignetteProperties
        {
            public bool Enabled;
            public UnityEngine.Color Color;
            public float Alpha;
            public float TweenTime;
        }
    }

    /// <summary>
    /// Carries the new header text; UIModel fires it from its FullscreenDialogHeader setter.
    /// </summary>
    public class FullscreenDialogHeaderSignalChanged : Signal<string, FullscreenDialogHeaderSignalChanged>
    {
    }

    /// <summary>
    /// Carries no payload.
    /// </summary>
    public class BackButtonSignal : Signal<BackButtonSignal>
    {
    }
}
