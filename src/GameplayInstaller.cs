/*
 * Registers the gameplay services and signals in the Zenject container: LevelGenerator as the
 * single ILevelGenerator, one GameplayModel, and the gameplay signals. Only EndLevelSignal gets a
 * handler here. Each time it fires, Execute runs on one EndLevelHandler instance with the signal's
 * parameter.
 */
namespace Briletec
{
    using Zenject;

    public class GameplayInstaller : Installer<GameplayInstaller>
    {
        public override void InstallBindings()
        {
            this.Container.Bind<ILevelGenerator>().To<LevelGenerator>().AsSingle();

            this.Container.Bind<GameplayModel>().AsSingle();

            this.Container.DeclareSignal<InitSpotSignal>();
            this.Container.DeclareSignal<StartLevelSignal>();
            this.Container.DeclareSignal<GiveUpSpotSignal>();
            this.Container.DeclareSignal<LevelSummarySignal>();
            this.Container.DeclareSignal<ClickTileSignal>();
            this.Container.DeclareSignal<CellOpenedSignal>();
            this.Container.DeclareSignal<CollectItemSignal>();
            this.Container.DeclareSignal<LevelItemCollectedSignal>();
            this.Container.DeclareSignal<LevelItemRevealedSignal>();
            this.Container.DeclareSignal<PauseCatchFightSignal>();

            this.Container.DeclareSignal<EndLevelSignal>();
            // The lambda wraps the handler's Execute method as the Action that the signal invokes.
            this.Container.BindSignal<EndLevelSignal.Parameter, EndLevelSignal>().To((EndLevelHandler x) => new System.Action<EndLevelSignal.Parameter>(x.Execute)).AsSingle();

            this.Container.DeclareSignal<StartCatchModeSignal>();
        }
    }
}
