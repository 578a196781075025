// Stand-in for Zenject's IInitializable (Zenject), written for this project's callers.
namespace Zenject
{
    /// <summary>
    /// Bound as IInitializable, an object gets Initialize once its context is built.
    /// </summary>
    public interface IInitializable
    {
        void Initialize();
    }
}
