/*
 * Installs the scene-level Zenject bindings. It first adds singleton Unity helpers, each on its
 * own new GameObject, then the application signals and the save file, prefab factory and asset
 * cache services. Next it runs each feature installer, and it binds the initialization sequence
 * last.
 */
using Zenject;

namespace Briletec
{
	public class MainInstaller : MonoInstaller<MainInstaller>
	{
		public override void InstallBindings()
		{
			// Unity
			Container.Bind<CoroutineRunner>().FromNewComponentOnNewGameObject().AsSingle();
			Container.Bind<ApplicationService>().FromNewComponentOnNewGameObject().AsSingle();
			Container.DeclareSignal<ApplicationGameLoadedSignal>();
			Container.DeclareSignal<ApplicationPauseStatusChangedSignal>();
			Container.DeclareSignal<PhoneBackButtonPressedSignal>();
			Container.Bind<ITickable>().To<TickerService>().AsSingle();
			Container.DeclareSignal<UpdateEverySecondSignal>();

			Container.Bind<SaveFileService>().AsSingle();

			// Prefab Factories
			Container.BindFactory<string, string,  UnityEngine.GameObject, PrefabFactory>().FromFactory<CustomPrefabFactory>();
			Container.Bind<ObjectPool>().FromNewComponentOnNewGameObject().AsSingle();
			Container.Bind<IconFactory>().AsSingle();
			Container.Bind<StringFactory>().AsSingle();

			// Assets
			Container.Bind<AssetCache>().AsSingle();

			// The feature installers run in this order, and each adds its bindings to the same
			// container.
			TrackingInstaller.Install(Container);
			PlayfabInstaller.Install(Container);
			UIInstaller.Install(Container);
			MonetisationInstaller.Install(Container);
			LocalNotificationInstaller.Install(Container);
			SoundInstaller.Install(Container);
			MetaGameInstaller.Install(Container);
			GameplayInstaller.Install(Container);
			SocialInstaller.Install(Container);
			GooglePlayInstaller.Install(Container);
			// Because it is bound as IInitializable, Zenject calls Initialize on
			// InitializationSequence once installation is complete.
			Container.Bind<IInitializable>().To<InitializationSequence>().AsSingle();
		}
	}
}
