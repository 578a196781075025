using Zenject;

namespace Briletec
{
    /// <summary>
    /// Binds the Google Play Games sign-in and achievement services as single instances.
    /// </summary>
    public class GooglePlayInstaller : Installer<GooglePlayInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind<GooglePlayService>().AsSingle();
            Container.Bind<GooglePlayAchievementService>().AsSingle();
        }
    }
}
