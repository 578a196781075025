// Stand-in for the Unity engine's GameObject (UnityEngine): components, activity in the hierarchy, Find; written for this project's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        private static readonly Dictionary<Type, Type[]> s_Required = new Dictionary<Type, Type[]>();

        internal bool m_ActiveSelf = true;
        internal bool m_ActiveInHierarchy;
        internal bool m_InScene;
        internal bool m_Dying;
        internal bool m_DontDestroyOnLoad;
        internal string m_Tag = "Untagged";
        internal readonly List<Component> m_Components = new List<Component>();
        private Transform m_Transform;

        public GameObject(string name) : this(name, false)
        {
        }

        /// <summary>A dormant GameObject is not in the scene (an asset or a clone being built) and gets no messages.</summary>
        internal GameObject(string name, bool dormant)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!dormant) EngineLoop.AddToScene(this);
        }

        public Transform transform { get { return m_Transform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy { get { return m_ActiveInHierarchy; } }

        public string tag
        {
            get { return m_Tag; }
            // Any string is accepted here; Unity throws when the tag is not defined in the
            // project's tag list.
            set { m_Tag = value; }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            UpdateHierarchyActive();
        }

        /// <summary>
        /// Recomputes activeInHierarchy and, when it changes, sends the components Awake/OnEnable or
        /// OnDisable, then does the same down the children.
        /// </summary>
        internal void UpdateHierarchyActive()
        {
            Transform p = m_Transform.m_Parent;
            bool now = m_InScene && !m_Dying && m_ActiveSelf && (p == null || p.m_GameObject.m_ActiveInHierarchy);
            if (now == m_ActiveInHierarchy) return;
            if (now)
            {
                // As in the engine, the whole hierarchy is active before the first Awake/OnEnable,
                // so a component finds its active children in Awake.
                List<GameObject> activated = new List<GameObject>();
                MarkActive(activated);
                foreach (GameObject go in activated) go.SendActivated();
                return;
            }
            m_ActiveInHierarchy = now;
            if (m_Components.Count > 1)
            {
                Component[] snapshot = m_Components.ToArray();
                foreach (Component c in snapshot)
                {
                    if (m_ActiveInHierarchy != now) return;
                    if (c.m_Destroyed) continue;
                    if (now) c.OnGameObjectActivated();
                    else c.OnGameObjectDeactivated();
                }
            }
            if (m_ActiveInHierarchy != now) return;
            if (m_Transform.m_Children.Count == 0) return;
            foreach (Transform child in m_Transform.ChildrenSnapshot())
            {
                if (m_ActiveInHierarchy != now) return;
                if (child.m_Parent == m_Transform) child.m_GameObject.UpdateHierarchyActive();
            }
        }

        private void MarkActive(List<GameObject> activated)
        {
            m_ActiveInHierarchy = true;
            activated.Add(this);
            foreach (Transform child in m_Transform.m_Children)
            {
                GameObject go = child.m_GameObject;
                if (!go.m_ActiveInHierarchy && go.m_InScene && !go.m_Dying && go.m_ActiveSelf) go.MarkActive(activated);
            }
        }

        private void SendActivated()
        {
            if (m_Components.Count < 2) return;
            foreach (Component c in m_Components.ToArray())
            {
                if (!m_ActiveInHierarchy) return;
                if (!c.m_Destroyed) c.OnGameObjectActivated();
            }
        }

        // ----- components -----

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            // A RectTransform asked of a GameObject that still has a plain Transform becomes its transform.
            if (type == typeof(RectTransform) && !(m_Transform is RectTransform) && !m_Destroyed)
            {
                ReplaceTransformWithRect();
                return m_Transform;
            }
            return FindComponent(type);
        }

        internal Component FindComponent(Type type)
        {
            for (int i = 0; i < m_Components.Count; i++)
            {
                if (type.IsInstanceOfType(m_Components[i])) return m_Components[i];
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)FindInChildren(this, typeof(T), includeInactive);
        }

        private static Component FindInChildren(GameObject go, Type type, bool includeInactive)
        {
            if (!includeInactive && !go.m_ActiveInHierarchy) return null;
            Component c = go.FindComponent(type);
            if (c != null) return c;
            foreach (Transform child in go.m_Transform.m_Children)
            {
                c = FindInChildren(child.m_GameObject, type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> result = new List<T>();
            CollectInChildren(this, includeInactive, result);
            return result.ToArray();
        }

        private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go.m_ActiveInHierarchy) return;
            foreach (Component c in go.m_Components)
            {
                if (c is T) result.Add((T)(object)c);
            }
            foreach (Transform child in go.m_Transform.m_Children)
            {
                CollectInChildren(child.m_GameObject, includeInactive, result);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                GameObject go = t.m_GameObject;
                if (!go.m_ActiveInHierarchy) continue;
                Component c = go.FindComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            foreach (Type required in RequiredComponents(componentType))
            {
                if (FindComponent(required) == null) AddComponent(required);
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform)) ReplaceTransformWithRect();
                return m_Transform;
            }
            Component c = AttachNew(componentType);
            if (m_ActiveInHierarchy) c.OnGameObjectActivated();
            return c;
        }

        private static Type[] RequiredComponents(Type type)
        {
            Type[] result;
            if (s_Required.TryGetValue(type, out result)) return result;
            List<Type> list = new List<Type>();
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (rc.m_Type0 != null) list.Add(rc.m_Type0);
                if (rc.m_Type1 != null) list.Add(rc.m_Type1);
                if (rc.m_Type2 != null) list.Add(rc.m_Type2);
            }
            result = list.ToArray();
            s_Required[type] = result;
            return result;
        }

        /// <summary>Creates the component and attaches it without sending any message.</summary>
        internal Component AttachNew(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            return c;
        }

        internal void ReplaceTransformWithRect()
        {
            RectTransform rt = new RectTransform();
            rt.m_GameObject = this;
            m_Transform.MoveInto(rt);
            m_Components[0] = rt;
            m_Transform = rt;
        }

        // ----- finding -----

        /// <summary>The first active GameObject in the scene with this name.</summary>
        public static GameObject Find(string name)
        {
            // Names are matched whole here; Unity reads a name containing '/' as a path down the
            // hierarchy.
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (go.m_ActiveInHierarchy && go.name == name) return go;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            // An undefined tag just gives null in this stub, unlike Unity, which throws.
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (go.m_ActiveInHierarchy && go.m_Tag == tag) return go;
            }
            return null;
        }
    }
}
