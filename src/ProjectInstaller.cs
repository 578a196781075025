/*
 * Installs one shared AssetBundleService binding into the Zenject container.
 */
using Zenject;

namespace Briletec
{
	public class ProjectInstaller : MonoInstaller<ProjectInstaller>
	{
		public override void InstallBindings()
		{
			Container.Bind<AssetBundleService>().AsSingle();
		}
	}
}
