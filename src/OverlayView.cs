namespace Briletec
{
    /// <summary>
    /// Base for views drawn above popups. The overlay layer controller opens them by
    /// OverlayNameEnum name.
    /// </summary>
    public class OverlayView : UIView
    {
        /// <summary>
        /// When true only a CloseOverlaySignal for this overlay closes it; CloseAllOverlaysSignal
        /// leaves it open.
        /// </summary>
        public bool CloseExplicit;
    }
}
