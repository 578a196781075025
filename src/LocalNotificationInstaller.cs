/*
 * Binds the Android notification service as a single instance for both ILocalNotificationService
 * and IInitializable, so Zenject calls its Initialize at start-up.
 */
using UnityEngine;
using Zenject;

namespace Briletec {

    public class LocalNotificationInstaller : Installer<LocalNotificationInstaller> {

        public override void InstallBindings()
        {
            this.Container.Bind<ILocalNotificationService>().To<AndroidLocalNotificationService>().AsSingle();
            this.Container.Bind<IInitializable>().To<AndroidLocalNotificationService>().AsSingle();
        }

    }

}
