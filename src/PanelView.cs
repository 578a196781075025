namespace Briletec
{
    /// <summary>
    /// Base for the bars and panels around a screen. The panel layer controller shows them by
    /// PanelNameEnum name on OpenPanelSignal and OpenPanelsSignal.
    /// </summary>
    public class PanelView : UIView
    {
    }
}
