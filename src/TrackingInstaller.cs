/*
 * Registers TrackingService as a single instance and as an IInitializable, so Zenject calls its
 * Initialize method.
 */
using UnityEngine;
using Zenject;

namespace Briletec
{
    public class TrackingInstaller : Installer<TrackingInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind<TrackingService>().AsSingle();
            Container.Bind<IInitializable>().To<TrackingService>().AsSingle();
        }
    }
}
