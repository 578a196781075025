/*
 * Base for the save writers: the injected save model, a running flag and the list of
 * persistent-object names waiting to be written.
 */
using System.Collections.Generic;
using Zenject;

namespace Briletec
{
    public abstract class ASaveGameSaver
    {
        [Inject]
        protected SaveGameModel saveGameModel;

        protected bool isRunning;

        protected List<string> dirtyPersistentObjects = new List<string>();

        protected ASaveGameSaver()
        {
        }
        
        public void SetPersistentObjectDirty(string name)
        {
            // The Contains check keeps each name once, so repeated updates between saves queue one
            // write.
            if (!dirtyPersistentObjects.Contains(name))
                dirtyPersistentObjects.Add(name);
        }
    }
}
