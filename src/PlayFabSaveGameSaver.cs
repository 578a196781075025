/*
 * Uploads persistent objects to PlayFab user data in throttled batches. Dirty names move from the
 * base list into a queue without duplicates, and Tick sends up to ten objects per upload. Each
 * object goes to private or public data according to its IsPublic flag. Stopping only halts the
 * move from the list, so names already queued keep draining through Tick.
 */
using System;
using System.Collections.Generic;
using Briletec.Persistence;
using Newtonsoft.Json;
using Zenject;

namespace Briletec
{
    public class PlayFabSaveGameSaver : ASaveGameSaver, ITickable, ISaveGameSaver
    {
        [Inject]
        private PlayFabService playFabService;
        
        private static readonly int TickDelay = 4;
        private static readonly int CooldownInSeconds = 2;
        
        private DateTime cooldown;

        private int tickCounter;

        private Queue<string> modelsToSave = new Queue<string>();

        public PlayFabSaveGameSaver()
        {}

        public void StartSaver()
        {
            EnqueAllDirtyModels();
            
            isRunning = true;
            cooldown = DateTime.MinValue;
            // Setting the counter to TickDelay lets the first eligible Tick upload at once instead
            // of waiting.
            tickCounter = TickDelay;
        }

        public void StopSaver()
        {
            EnqueAllDirtyModels();
            
            isRunning = false;
        }

        public void SaveAll(bool instant)
        {
            // Expects an active save. Every slot is marked dirty, and the instant flag is not used
            // here.
            dirtyPersistentObjects = saveGameModel.ActiveSaveGame.GetAllPersistentObjectNames();
            EnqueAllDirtyModels();
        }

        public void Tick()
        {
            if (isRunning)
                EnqueAllDirtyModels();

            // After an upload the next one needs the two-second cooldown to pass, then four more
            // qualifying ticks that raise the counter from 0 to 4, so it fires on the fifth.
            if (modelsToSave.Count > 0 && DateTime.Now >= cooldown)
            {
                if (tickCounter < TickDelay)
                {
                    tickCounter++;
                }
                else
                {
                    cooldown = DateTime.Now.AddSeconds(CooldownInSeconds);
                    tickCounter = 0;
                    SaveToPlayfab();
                }
            }
        }

        private void EnqueAllDirtyModels()
        {
            if (dirtyPersistentObjects.Count > 0)
            {
                dirtyPersistentObjects.ForEach(o =>
                {
                    if(!modelsToSave.Contains(o))
                        modelsToSave.Enqueue(o);
                });
                dirtyPersistentObjects.Clear();
            }
        }

        private void SaveToPlayfab()
        {
            // Returning here keeps the queue intact. Tick has already set the cooldown, so the
            // batch is retried after the cooldown and the tick delay.
            if (!playFabService.IsLoggedIn)
                return;

            if (saveGameModel.ActiveSaveGame == null)
                return;

            Dictionary<string, string> privateData = new Dictionary<string, string>();
            Dictionary<string, string> publicData = new Dictionary<string, string>();

            int count = 0;
            while (count < 10)
            {
                // Names with no filled slot are dequeued without being counted, so they are
                // dropped and do not use up the ten.
                string name = modelsToSave.Dequeue();

                PersistentObject po = saveGameModel.ActiveSaveGame.GetPersistentObject(name);

                if (po != null)
                {
                    count++;
                    
                    string poString = JsonConvert.SerializeObject(po);

                    if (po.IsPublic)
                        publicData[name] = poString;
                    else
                        privateData[name] = poString;
                }

                if (modelsToSave.Count == 0)
                    break;
            }

            if (privateData.Count > 0)
                playFabService.UpdateUserData(privateData, PlayFab.ClientModels.UserDataPermission.Private);
            
            if (publicData.Count > 0)
                playFabService.UpdateUserData(publicData, PlayFab.ClientModels.UserDataPermission.Public);
        }
    }
}
