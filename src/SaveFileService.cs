/*
 * Reads and writes objects as JSON files under Unity's persistent data folder, one file per name,
 * through one shared Newtonsoft serializer.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace Briletec
{
    public class SaveFileService
    {
        private JsonSerializer serializer = new JsonSerializer();        

        public SaveFileService()
        {}

        public bool SaveGame<T>(T saveGame, string name)
        {
            string path = GetSavePath(name);
            // FileMode.Create replaces any existing file. Only serializer errors inside the try
            // become a false result; an error while opening the file propagates to the caller.
            using (FileStream stream = File.Open(path, FileMode.Create))
            {
                try
                {
                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        serializer.Serialize(writer, saveGame);
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        public T LoadGame<T>(string name)
        {
            // A missing file yields default(T) instead of an exception, and that is null for class
            // types such as the save game.
            if (!DoesSaveGameExist(name))
                return default(T);

            T saveGame;

            string path = GetSavePath(name);
            using (FileStream stream = File.OpenRead(path))
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    using (JsonTextReader jsonReader = new JsonTextReader(reader))
                    {
                        // Parse errors from a damaged file are not caught here and reach the
                        // caller.
                        saveGame = serializer.Deserialize<T>(jsonReader);
                    }
                }
            }

            return saveGame;
        }

        public bool DeleteSaveGame(string name)
        {
            try
            {
                // File.Delete does not throw for a missing file, so deleting an absent save still
                // returns true; false comes from errors such as access problems.
                File.Delete(GetSavePath(name));
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public bool DoesSaveGameExist(string name)
        {
            return File.Exists(GetSavePath(name));
        }

        /// <summary>
        /// The file lives under Unity's persistent data path, for example name "mainstate" gives
        /// Briletec_mainstate.sav.
        /// </summary>
        private string GetSavePath(string name)
        {
            return Path.Combine(Application.persistentDataPath, "Briletec_" + name + ".sav");
        }
    }
}
