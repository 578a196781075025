using System;
using System.IO;
using System.Reflection;
using Briletec.Start;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zenject;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Briletec.Tests
{
    /// <summary>
    /// Boots the game as the start does, in its own save and server folders, and runs the frame
    /// loop until it is loaded.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string Folder;

        protected GameTest() : this(Path.Combine(Path.GetTempPath(), "briletec-test-" + Guid.NewGuid().ToString("N")))
        {
        }

        protected GameTest(string folder)
        {
            Folder = folder;
            Environment.SetEnvironmentVariable("BRILETEC_PERSISTENT_DATA_PATH", Path.Combine(Folder, "persistent"));
            Environment.SetEnvironmentVariable("BRILETEC_PLAYFAB_SERVER_PATH", Path.Combine(Folder, "server"));
            Boot();
        }

        protected void Boot()
        {
            Game.Boot();
            Assert.True(Game.RunUntilLoaded(120f), "the game did not load");
        }

        protected static T Get<T>()
        {
            return Game.Resolve<T>();
        }

        protected static void Frames(int frames = 2)
        {
            Game.RunFrames(frames);
        }

        protected static void Seconds(float seconds)
        {
            Game.RunSeconds(seconds);
        }

        /// <summary>
        /// A new player's lessons run one after another and stop the savers while they run
        /// (LessonService.StartLesson); the tutorial overlay's button steps them on as here.
        /// </summary>
        protected static void PlayThroughTheLessons()
        {
            LessonService lessonService = Get<LessonService>();
            for (int i = 0; i < 500 && lessonService.ActiveLesson != null; i++)
                lessonService.NextLessonStep();
            Assert.Null(lessonService.ActiveLesson);
        }

        protected static T AddChild<T>(GameObject parent) where T : Component
        {
            GameObject child = new GameObject(typeof(T).Name);
            child.transform.SetParent(parent.transform, false);
            return child.AddComponent<T>();
        }

        /// <summary>
        /// A view as its prefab holds it, under parent: wired as Wire wires it, each button with
        /// its label, injected and switched on, so Awake finds its fields.
        /// </summary>
        protected static T Prefab<T>(GameObject parent) where T : MonoBehaviour
        {
            GameObject root = new GameObject(typeof(T).Name);
            root.SetActive(false);
            if (parent != null)
                root.transform.SetParent(parent.transform, false);
            T view = root.AddComponent<T>();
            Wire(view, 0);
            foreach (Button button in root.GetComponentsInChildren<Button>(true))
                AddChild<TextMeshProUGUI>(button.gameObject);
            foreach (MonoBehaviour behaviour in root.GetComponentsInChildren<MonoBehaviour>(true))
                Game.SceneContainer.Inject(behaviour);
            root.SetActive(true);
            return view;
        }

        protected static Component Child(GameObject parent, string name, Type type)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return type == typeof(Transform) ? child.transform : child.AddComponent(type);
        }

        /// <summary>
        /// Every game object or component that a component's fields point at becomes a child
        /// carrying it, as a prefab holds it; the game's own components are wired the same way.
        /// </summary>
        protected static void Wire(Component component, int depth)
        {
            for (Type t = component.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(InjectAttribute)) || f.GetValue(component) != null) continue;
                    if (f.FieldType == typeof(GameObject) || f.FieldType == typeof(Transform))
                    {
                        Component child = Child(component.gameObject, f.Name, typeof(Transform));
                        f.SetValue(component, f.FieldType == typeof(Transform) ? (object)child : child.gameObject);
                    }
                    else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
                    {
                        Component child = Child(component.gameObject, f.Name, f.FieldType);
                        f.SetValue(component, child);
                        if (depth < 3 && f.FieldType.Namespace != null && f.FieldType.Namespace.StartsWith("Briletec")) Wire(child, depth + 1);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the data folder into the test folder, for a test that changes its data.
        /// </summary>
        protected string CopyDataFolder()
        {
            string source = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
            string data = Path.Combine(Folder, "StreamingAssets");
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(data, Path.GetRelativePath(source, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            return data;
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
