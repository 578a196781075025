// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour (UnityEngine): messages, enabled, coroutines; written for this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Dying;

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject.transform; } }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        internal override string GetName() { return ReferenceEquals(m_GameObject, null) ? base.GetName() : m_GameObject.name; }
        internal override void SetName(string value) { if (ReferenceEquals(m_GameObject, null)) base.SetName(value); else m_GameObject.name = value; }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

        /// <summary>The GameObject became active in the hierarchy.</summary>
        internal virtual void OnGameObjectActivated() { }

        /// <summary>The GameObject became inactive in the hierarchy.</summary>
        internal virtual void OnGameObjectDeactivated() { }

        /// <summary>Last messages before the component goes (OnDisable, OnDestroy).</summary>
        internal virtual void SendDestroyMessages() { }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                OnEnabledChanged();
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && !ReferenceEquals(m_GameObject, null) && m_GameObject.m_ActiveInHierarchy; }
        }

        internal virtual void OnEnabledChanged() { }
    }

    public class MonoBehaviour : Behaviour
    {
        private MessageTable m_MessageTable;
        internal bool m_Awoken;
        internal bool m_Live;
        internal bool m_Started;
        internal bool m_StartQueued;
        internal bool m_InUpdateList;
        internal List<Coroutine> m_Coroutines;

        internal MessageTable Messages
        {
            get { return m_MessageTable ?? (m_MessageTable = MessageTable.For(GetType())); }
        }

        internal override void OnGameObjectActivated()
        {
            if (m_Dying) return;
            if (!m_Awoken)
            {
                m_Awoken = true;
                EngineLoop.RegisterBehaviour(this);
                EngineLoop.Call(Messages.Awake, this);
                if (m_Destroyed || m_Dying || !m_GameObject.m_ActiveInHierarchy) return;
            }
            if (m_Enabled && !m_Live) DoEnable();
        }

        internal override void OnGameObjectDeactivated()
        {
            if (m_Live) DoDisable();
            StopAllCoroutines();
        }

        internal override void OnEnabledChanged()
        {
            if (!m_Awoken || m_Dying || m_Destroyed || !m_GameObject.m_ActiveInHierarchy) return;
            if (m_Enabled && !m_Live) DoEnable();
            else if (!m_Enabled && m_Live) DoDisable();
        }

        private void DoEnable()
        {
            m_Live = true;
            EngineLoop.BehaviourEnabled(this);
            EngineLoop.Call(Messages.OnEnable, this);
        }

        private void DoDisable()
        {
            m_Live = false;
            EngineLoop.Call(Messages.OnDisable, this);
        }

        internal override void SendDestroyMessages()
        {
            if (m_Live) DoDisable();
            StopAllCoroutines();
            if (m_Awoken) EngineLoop.Call(Messages.OnDestroy, this);
        }

        // ----- coroutines -----

        /// <summary>
        /// Runs the routine at once up to its first yield, then each frame as its yields allow. It
        /// belongs to this behaviour and stops when the GameObject is deactivated or the behaviour destroyed.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Only the IEnumerator overload exists here. Unity also has StartCoroutine(string) and
            // StartCoroutine(string, object), which look up a method of this behaviour by name.
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_Destroyed || m_Dying || !m_GameObject.m_ActiveInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            if (m_Coroutines == null) m_Coroutines = new List<Coroutine>();
            m_Coroutines.Add(c);
            EngineLoop.AddCoroutine(c);
            c.Advance();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null || m_Coroutines == null || !m_Coroutines.Contains(routine)) return;
            routine.Stop();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            if (routine == null || m_Coroutines == null) return;
            foreach (Coroutine c in m_Coroutines.ToArray())
            {
                if (c.m_Routine == routine) c.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            if (m_Coroutines == null || m_Coroutines.Count == 0) return;
            foreach (Coroutine c in m_Coroutines.ToArray()) c.Stop();
        }
    }
}
