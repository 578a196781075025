/*
 * Connects persistent models and PlayFab account events to the local and PlayFab savers. When a
 * model reports a new persistent object, the object is stored in the active save and its type name
 * is marked dirty in both savers, which then write on their own schedules. A data version change
 * schedules a delayed local save, and a display name change saves locally at once. Start and Stop
 * drive both savers, local first.
 */
using Briletec.Persistence;
using PlayFab;
using Zenject;

namespace Briletec
{
    public class SavegameDataObserver : IInitializable
    {
        [Inject]
        private SaveGameModel saveGameModel;
        
        [Inject]
        private PlayFabService playFabService;

        [Inject]
        private PlayFabSaveGameSaver playFabSaveGameSaver;
        
        [Inject]
        private LocalSaveGameSaver localSaveGameSaver;

        public SavegameDataObserver()
        {

        }

        public void Initialize()
        {
            playFabService.UserDataVersionChanged += OnUserDataVersionChanged;
            playFabService.UpdateDisplayNameResult += OnUpdateDisplayNameResult;
        }

        private void OnUserDataVersionChanged(uint userDataVersion)
        {
            SaveDataVersionLocal(userDataVersion);
        }
        
        public void SaveDataVersionLocal(uint userDataVersion)
        {
            // Each of these handlers stops when no save is active, so events that arrive before a
            // save is loaded change nothing.
            if (saveGameModel.ActiveSaveGame == null)
                return;
            
            // Comparing first avoids a local write when PlayFab reports the version already
            // stored.
            if (saveGameModel.ActiveSaveGame.UserDataVersion != userDataVersion)
            {
                saveGameModel.ActiveSaveGame.UserDataVersion = userDataVersion;
                SaveAllLocal(false);
            }
        }

        private void OnUpdateDisplayNameResult(PlayFabErrorCode playFabErrorCode, string displayName)
        {
            if (playFabErrorCode == PlayFabErrorCode.Success)
            {
                SaveDisplayNameLocal(displayName);
            }
        }
        
        public void SaveDisplayNameLocal(string displayName)
        {
            if (saveGameModel.ActiveSaveGame == null)
                return;
            
            if (saveGameModel.ActiveSaveGame.DisplayName != displayName)
            {
                saveGameModel.ActiveSaveGame.DisplayName = displayName;
                SaveAllLocal(true);
            }
        }
        

        public void Start()
        {
            localSaveGameSaver.StartSaver();
            playFabSaveGameSaver.StartSaver();
        }

        public void Stop()
        {
            localSaveGameSaver.StopSaver();
            playFabSaveGameSaver.StopSaver();
        }

        public void SaveAllLocal(bool instant)
        {
            localSaveGameSaver.SaveAll(instant);
        }

        public void SaveAllRemote()
        {
            playFabSaveGameSaver.SaveAll(true);
        }
        
        public void AddPersistentModel<T>(IPersistentModel<T> model) where T : PersistentObject
        {
            model.PersistModelEvent += OnPersistModelEvent;
        }

        /// <summary>
        /// T is the persistent object type bound when the model subscribed, so its name matches a
        /// BriletecSaveGame slot key, for example "QuestServicePO".
        /// </summary>
        private void OnPersistModelEvent<T>(T persistentObject) where T : PersistentObject
        {
            if (saveGameModel.ActiveSaveGame == null)
                return;

            saveGameModel.ActiveSaveGame.SetPersistentObject(persistentObject);
            string name = typeof(T).Name;
            
            localSaveGameSaver.SetPersistentObjectDirty(name);
            playFabSaveGameSaver.SetPersistentObjectDirty(name);
        }

        public void FillPersistentModel<T>(IPersistentModel<T> model) where T : PersistentObject
        {
            if (saveGameModel.ActiveSaveGame == null)
                return;
            
            T po = saveGameModel.ActiveSaveGame.GetPersistentObject<T>();

            // A missing slot, as in a save made without that object, falls to FillWithDefaults;
            // when no save is active, neither fill runs.
            if (po != null)
            {
                model.FillFromPO(po);
            }
            else
            {
                model.FillWithDefaults();
            }
        }
    }
}
