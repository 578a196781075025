/*
 * Writes the whole active save to one local file and batches changes. Dirty names collect in the
 * base list, and while the saver is running Tick writes at most once every ten seconds, while
 * pausing the app writes at once. Start and Stop flush pending changes before they switch the
 * running flag.
 */
using System;
using Zenject;

namespace Briletec
{
    public class LocalSaveGameSaver : ASaveGameSaver, ITickable, IInitializable, ISaveGameSaver
    {
        [Inject]
        private SaveFileService saveFileService;

        [Inject]
        private ApplicationPauseStatusChangedSignal applicationPauseStatusChangedSignal;
        
        private const int SaveInterval = 10; // seconds

        /// <summary>
        /// Starts at DateTime.MinValue, so the first dirty Tick after start writes without waiting.
        /// </summary>
        private DateTime lastSave;

        public LocalSaveGameSaver()
        {
        }

        public void Initialize()
        {
            applicationPauseStatusChangedSignal.Listen(OnApplicationPauseStatusChanged);
        }

        private void OnApplicationPauseStatusChanged(ApplicationPauseStatusChangedSignal.Parameter parameter)
        {
            if (!isRunning)
                return;

            if (parameter.IsPause && dirtyPersistentObjects.Count > 0)
            {
                SaveNow();
            }
        }

        public void StartSaver()
        {
            if (dirtyPersistentObjects.Count > 0)
                SaveNow();
            
            isRunning = true;
        }

        public void StopSaver()
        {
            if (dirtyPersistentObjects.Count > 0)
                SaveNow();

            isRunning = false;
        }

        public void SaveAll(bool instant)
        {
            // Non-instant mode only adds a marker name so the list is non-empty. For example, with
            // the last save at t = 0 s, the file is written on the first running tick after t = 10
            // s.
            if (instant)
                SaveNow();
            else
                SetPersistentObjectDirty("savelater"); // special entry to trigger a save cycle 
        }

        public void Tick()
        {
            if (!isRunning)
                return;

            if (dirtyPersistentObjects.Count > 0 && DateTime.Now > lastSave.AddSeconds(SaveInterval))
            {
                SaveNow();
            }
        }


        private void SaveNow()
        {
            // With no active save the dirty list is kept, so a later tick retries the write.
            if (saveGameModel.ActiveSaveGame == null)
                return;

            saveFileService.SaveGame(saveGameModel.ActiveSaveGame, "mainstate");
            
            dirtyPersistentObjects.Clear();
            lastSave = DateTime.Now;
        }

    }
}
