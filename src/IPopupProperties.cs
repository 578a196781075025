namespace Briletec
{
    /// <summary>
    /// Marker for the per-open settings a popup receives through OpenPopupSignal. Each popup casts
    /// it to its own properties class.
    /// </summary>
    public interface IPopupProperties
    {
    }
}
