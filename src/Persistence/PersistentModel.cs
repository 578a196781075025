using System;

namespace Briletec.Persistence
{
    /// <summary>
    /// Base of the services that are saved. PersistModel hands a fresh PO to whoever listens,
    /// which is the SavegameDataObserver.
    /// </summary>
    public abstract class PersistentModel<T> : IPersistentModel<T> where T : PersistentObject
    {
        public event Action<T> PersistModelEvent;

        protected void PersistModel()
        {
            // The PO is only built when someone listens.
            if (PersistModelEvent != null)
                PersistModelEvent(GetPO());
        }

        public abstract T GetPO();

        public abstract void FillFromPO(T po);

        /// <summary>
        /// Called instead of FillFromPO when the save holds no object of this type; does nothing
        /// unless overridden.
        /// </summary>
        public virtual void FillWithDefaults()
        {
        }
    }
}
