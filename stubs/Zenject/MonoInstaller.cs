// Stand-in for Zenject's MonoInstaller<T> (Zenject), written for this project's callers.
using UnityEngine;

namespace Zenject
{
    /// <summary>
    /// Installer living as a component on its context's GameObject; the context injects it (which
    /// fills Container) and runs InstallBindings.
    /// </summary>
    public abstract class MonoInstallerBase : MonoBehaviour
    {
        [Inject]
        protected DiContainer Container { get; set; }

        public abstract void InstallBindings();
    }

    public abstract class MonoInstaller<TDerived> : MonoInstallerBase where TDerived : MonoInstaller<TDerived>
    {
    }
}
