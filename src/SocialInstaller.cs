using Zenject;

namespace Briletec
{
    /// <summary>
    /// Binds the social service and the share view; the view is a MonoBehaviour on its own
    /// GameObject.
    /// </summary>
    public class SocialInstaller : Installer<SocialInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind<SocialService>().AsSingle();
            Container.Bind<ShareView>().FromNewComponentOnNewGameObject().AsSingle();
        }
    }
}
