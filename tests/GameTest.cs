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

        public void Dispose()
        {
            EngineLoop.Reset();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
