namespace Briletec
{
    /// <summary>
    /// Marker for the per-open settings a screen receives through OpenScreenSignal. Most screens
    /// are opened with null.
    /// </summary>
    public interface IScreenProperties
    {
    }
}
