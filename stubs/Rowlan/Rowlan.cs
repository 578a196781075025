// Stand-in for the Rowlan namespace (an outside asset's namespace), written for this project's callers.
namespace Rowlan
{
    /// <summary>
    /// src/PlayFabService.cs imports this namespace but uses nothing from it; this empty type only
    /// makes the namespace exist.
    /// </summary>
    internal static class RowlanNamespace
    {
    }
}
