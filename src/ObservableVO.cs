using System;

namespace Briletec
{
    /// <summary>
    /// Base of the value objects that report their own changes. A subclass calls ValuesChanged
    /// after it changed a value, and listeners get the object itself.
    /// </summary>
    public abstract class ObservableVO<T>
    {
        public event Action<T> ValuesUpdated;

        protected void ValuesChanged()
        {
            ValuesUpdated.NullSafeInvoke((T)(object)this);
        }
    }
}
