// Stand-in for the Unity engine's Object (UnityEngine): lifetime, ==null after Destroy, Instantiate, DontDestroyOnLoad; written for this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextId = 1;

        private int m_InstanceId;
        private string m_Name = "";
        internal bool m_Destroyed;
        internal bool m_DestroyQueued;

        public Object()
        {
            m_InstanceId = s_NextId++;
        }

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_Name; }
        internal virtual void SetName(string value) { m_Name = value; }

        public override int GetHashCode() { return m_InstanceId; }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (ReferenceEquals(o, null) && other != null) return false;
            return CompareObjects(this, o);
        }

        public override string ToString()
        {
            return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        private static bool CompareObjects(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object x, Object y) { return CompareObjects(x, y); }
        public static bool operator !=(Object x, Object y) { return !CompareObjects(x, y); }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        // ----- destruction -----

        /// <summary>Destroys the object at the end of the current frame (OnDisable, then OnDestroy).</summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            EngineLoop.QueueDestroy(obj);
        }

        /// <summary>Called by the engine when the object is destroyed.</summary>
        internal virtual void DestroyInternal()
        {
            m_Destroyed = true;
        }

        /// <summary>Keeps the root GameObject of target alive when a scene is loaded.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (ReferenceEquals(go, null))
            {
                Component c = target as Component;
                if (!ReferenceEquals(c, null)) go = c.gameObject;
            }
            if (IsNull(go)) return;
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_DontDestroyOnLoad = true;
        }

        // ----- finding -----

        /// <summary>The first object of the type on an active GameObject in the scene.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length == 0 ? null : found[0];
        }

        /// <summary>Every object of the type on active GameObjects in the scene.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> result = new List<T>();
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T) result.Add((T)(Object)go);
                foreach (Component c in go.m_Components)
                {
                    if (c is T) result.Add((T)(Object)c);
                }
            }
            return result.ToArray();
        }

        // ----- instantiation -----

        /// <summary>A copy of the object; a GameObject (or a component's GameObject) is copied with its children and components.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (!ReferenceEquals(comp, null)) go = comp.gameObject;
            if (ReferenceEquals(go, null))
            {
                // A non-GameObject is copied member by member here, so fields holding arrays,
                // lists or class instances stay shared with the original; Unity copies its
                // serialised data into new instances.
                Object copy = (Object)original.MemberwiseCloneObject();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map;
            GameObject clone = Cloner.CloneHierarchy(go, out map);
            if (!ReferenceEquals(comp, null)) return map[comp];
            return clone;
        }

        private object MemberwiseCloneObject()
        {
            Object copy = (Object)MemberwiseClone();
            copy.ResetIdentity();
            return copy;
        }

        private void ResetIdentity()
        {
            m_InstanceId = s_NextId++;
            m_Destroyed = false;
            m_DestroyQueued = false;
        }
    }

    /// <summary>
    /// Copies a GameObject hierarchy the way Instantiate does: every GameObject and component, the
    /// serialised fields of the components (references inside the copied hierarchy point at the copies).
    /// </summary>
    internal static class Cloner
    {
        private sealed class RefComparer : IEqualityComparer<Object>
        {
            public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }

        private static readonly object Skip = new object();
        private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static GameObject CloneHierarchy(GameObject source, out Dictionary<Object, Object> map)
        {
            map = new Dictionary<Object, Object>(new RefComparer());
            GameObject root = CloneObjects(source, map);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
            {
                Component src = pair.Key as Component;
                if (ReferenceEquals(src, null) || src is Transform) continue;
                CopyFields(src, (Component)pair.Value, map);
            }
            // The copy is a root at the original's world placement.
            root.transform.localPosition = source.transform.position;
            root.transform.localRotation = source.transform.rotation;
            EngineLoop.AddToScene(root);
            return root;
        }

        private static GameObject CloneObjects(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, true);
            go.m_ActiveSelf = source.m_ActiveSelf;
            go.m_Tag = source.m_Tag;
            map[source] = go;

            Transform st = source.transform;
            if (st is RectTransform) go.ReplaceTransformWithRect();
            Transform dt = go.transform;
            dt.CopyLocalValues(st);
            map[st] = dt;

            foreach (Component c in source.m_Components)
            {
                if (c is Transform) continue;
                Component copy = go.AttachNew(c.GetType());
                Behaviour b = c as Behaviour;
                if (b != null) ((Behaviour)copy).m_Enabled = b.m_Enabled;
                map[c] = copy;
            }
            foreach (Transform child in st.ChildrenSnapshot())
            {
                GameObject childCopy = CloneObjects(child.gameObject, map);
                childCopy.transform.AttachToParentRaw(dt);
            }
            return go;
        }

        private static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] result;
            if (s_Fields.TryGetValue(type, out result)) return result;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                // The engine's own component types keep their state in plain fields, so all of it is copied.
                bool engineType = t.Namespace != null && (t.Namespace == "UnityEngine" || t.Namespace.StartsWith("UnityEngine.") || t.Namespace == "TMPro")
                                  && typeof(Component).IsAssignableFrom(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !IsSerializable(f.FieldType)) continue;
                    if (engineType || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) list.Add(f);
                }
            }
            result = list.ToArray();
            s_Fields[type] = result;
            return result;
        }

        /// <summary>Types a field may have to be kept: simple values, engine objects, [Serializable] classes, and arrays or lists of those.</summary>
        private static bool IsSerializable(Type type)
        {
            Type element = null;
            if (type.IsArray) element = type.GetArrayRank() == 1 ? type.GetElementType() : typeof(Array);
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) element = type.GetGenericArguments()[0];
            if (element != null)
            {
                return !element.IsArray && !(element.IsGenericType && element.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializable(element);
            }
            if (type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) return true;
            return IsSerializableClass(type);
        }

        private static bool IsSerializableClass(Type type)
        {
            return type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false)
                   && type.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(type)
                   && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                object value = CopyValue(f.GetValue(src), map);
                if (!ReferenceEquals(value, Skip)) f.SetValue(dst, value);
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            // A null field stays null in the copy here; Unity's serialiser gives a null field of a
            // [Serializable] class a new instance instead.
            if (value == null) return null;
            Object uo = value as Object;
            if (!ReferenceEquals(uo, null))
            {
                Object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : uo;
            }
            Type type = value.GetType();
            if (type.IsValueType || value is string) return value;
            if (type.IsArray)
            {
                Array src = (Array)value;
                if (src.Rank != 1) return Skip;
                Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++)
                {
                    object v = CopyValue(src.GetValue(i), map);
                    if (!ReferenceEquals(v, Skip)) dst.SetValue(v, i);
                }
                return dst;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)value;
                IList dst = (IList)Activator.CreateInstance(type);
                foreach (object item in src)
                {
                    object v = CopyValue(item, map);
                    dst.Add(ReferenceEquals(v, Skip) ? null : v);
                }
                return dst;
            }
            if (IsSerializableClass(type))
            {
                object dst = Activator.CreateInstance(type, true);
                CopyFields(value, dst, map);
                return dst;
            }
            return Skip;
        }
    }
}
