using Zenject;

namespace Briletec
{
    /// <summary>
    /// Binds the PlayFab services as single instances; the leaderboard service is also bound as
    /// IInitializable, since its Initialize registers the statistic names.
    /// </summary>
    public class PlayfabInstaller : Installer<PlayfabInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind<PlayFabService>().AsSingle();
            Container.Bind<CustomIdService>().AsSingle();
            Container.Bind<TitleDataService>().AsSingle();
            Container.Bind<PlayFabLeaderboardService>().AsSingle();
            Container.Bind<IInitializable>().To<PlayFabLeaderboardService>().AsSingle();
        }
    }
}
