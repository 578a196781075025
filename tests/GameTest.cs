using System;
using System.IO;
using Briletec.Start;
using UnityEngine;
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
