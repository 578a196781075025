// Stand-in for Zenject's ITickable (Zenject), written for this project's callers.
namespace Zenject
{
    /// <summary>
    /// Bound as ITickable, an object gets Tick every frame once its context is initialized.
    /// </summary>
    public interface ITickable
    {
        void Tick();
    }
}
