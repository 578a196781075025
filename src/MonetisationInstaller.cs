using Zenject;

namespace Briletec
{
    /// <summary>
    /// Binds store billing and the rewarded-video service as single instances.
    /// </summary>
    public class MonetisationInstaller : Installer<MonetisationInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind<PaymentService>().AsSingle();
            Container.Bind<IAdService>().To<AdService>().AsSingle();
        }
    }
}
