// Stand-in for the Unity engine's events (UnityEngine.Events): UnityAction, UnityEvent; written for this project's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Listeners added at run time (not copied by Instantiate).</summary>
    [Serializable]
    public class UnityEvent
    {
        private readonly List<UnityAction> m_Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_Listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            m_Listeners.RemoveAll(l => l == call);
        }

        /// <summary>Calls the listeners present when the call starts, in the order they were added.</summary>
        public void Invoke()
        {
            foreach (UnityAction l in m_Listeners.ToArray()) l();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> m_Listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            m_Listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            m_Listeners.RemoveAll(l => l == call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> l in m_Listeners.ToArray()) l(arg0);
        }
    }
}
