// Stand-in for Zenject's ProjectContext and SceneContext (Zenject), written for this project's callers; stub-only type.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zenject
{
    /// <summary>
    /// A GameObject holding a container and its MonoInstallers. Initialize calls Initialize on the
    /// container's IInitializable bindings; from then on Update ticks its ITickable bindings every
    /// frame, until the GameObject is destroyed. The caller marks a project context DontDestroyOnLoad.
    /// </summary>
    public class Context : MonoBehaviour
    {
        private List<ITickable> tickables;

        public DiContainer Container { get; private set; }

        /// <summary>
        /// Makes a GameObject with the context, a new container whose parent is the given one (null
        /// for none), and each MonoInstaller as a component, injected and installed in order.
        /// </summary>
        public static Context Create(string name, DiContainer parent, params Type[] monoInstallerTypes)
        {
            GameObject gameObject = new GameObject(name);
            Context context = gameObject.AddComponent<Context>();
            context.Container = new DiContainer(parent);
            foreach (Type installerType in monoInstallerTypes)
            {
                MonoInstallerBase installer = (MonoInstallerBase)gameObject.AddComponent(installerType);
                context.Container.Inject(installer);
                installer.InstallBindings();
            }
            return context;
        }

        /// <summary>
        /// Builds the ITickable and IInitializable bindings of this context's container, calls
        /// Initialize once on each distinct initializable in binding order and starts the ticking.
        /// </summary>
        public void Initialize()
        {
            List<ITickable> resolvedTickables = Distinct(Container.ResolveOwn<ITickable>());
            foreach (IInitializable initializable in Distinct(Container.ResolveOwn<IInitializable>()))
            {
                initializable.Initialize();
            }
            tickables = resolvedTickables;
        }

        private void Update()
        {
            if (tickables == null)
            {
                return;
            }
            foreach (ITickable tickable in tickables)
            {
                tickable.Tick();
            }
        }

        private static List<T> Distinct<T>(List<T> items)
        {
            List<T> result = new List<T>();
            foreach (T item in items)
            {
                if (!result.Exists(existing => ReferenceEquals(existing, item)))
                {
                    result.Add(item);
                }
            }
            return result;
        }
    }
}
