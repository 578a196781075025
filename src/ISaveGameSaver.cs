/*
 * Starts or stops saving, saves all, or marks a named object dirty.
 */
namespace Briletec {
    public interface ISaveGameSaver {
        void StartSaver();
        void StopSaver();
        void SaveAll(bool instant);
        void SetPersistentObjectDirty(string name);
    }
}
