// Stand-in for Zenject's Installer<T> (Zenject), written for this project's callers.
namespace Zenject
{
    public abstract class InstallerBase
    {
        [Inject]
        protected DiContainer Container { get; set; }

        public abstract void InstallBindings();
    }

    /// <summary>
    /// Plain installer; Install builds one with the container injected and runs its InstallBindings.
    /// </summary>
    public abstract class Installer<TDerived> : InstallerBase where TDerived : Installer<TDerived>
    {
        public static void Install(DiContainer container)
        {
            container.Instantiate<TDerived>().InstallBindings();
        }
    }
}
