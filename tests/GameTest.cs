using System;
using System.IO;
using System.Reflection;
using Briletec.Start;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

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
        /// A view as its prefab holds it, under parent: each public GameObject or component field
        /// gets a child of its own (a button with its label), a view field a view built the same
        /// way. Injected and switched on, so Awake finds its fields.
        /// </summary>
        protected static T Prefab<T>(GameObject parent) where T : MonoBehaviour
        {
            GameObject root = new GameObject(typeof(T).Name);
            root.SetActive(false);
            if (parent != null)
                root.transform.SetParent(parent.transform, false);
            T view = (T)Build(root, typeof(T));
            root.SetActive(true);
            return view;
        }

        private static Component Build(GameObject gameObject, Type type)
        {
            Component component = gameObject.AddComponent(type);
            if (type.Namespace != "Briletec")
                return component;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.FieldType != typeof(GameObject) && !typeof(Component).IsAssignableFrom(field.FieldType))
                    continue;
                GameObject child = new GameObject(field.Name);
                child.transform.SetParent(gameObject.transform, false);
                field.SetValue(component, field.FieldType == typeof(GameObject) ? child : (object)Build(child, field.FieldType));
                if (field.FieldType == typeof(Button))
                    AddChild<TextMeshProUGUI>(child);
            }
            Game.SceneContainer.Inject(component);
            return component;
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
