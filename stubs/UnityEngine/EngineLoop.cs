// Stand-in for the Unity engine's player loop (UnityEngine), stub-only EngineLoop plus Time: frames, Start/Update/LateUpdate, coroutines, end-of-frame destruction and scene loads; written for this project's callers.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The frame loop that the start (and the tests) drive in place of the engine.</summary>
    public static class EngineLoop
    {
        private static readonly List<GameObject> s_Scene = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> s_Updatables = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        private static readonly List<Object> s_PendingDestroy = new List<Object>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<AsyncOperation> s_Operations = new List<AsyncOperation>();

        /// <summary>Exceptions the engine caught and logged (thrown by messages and coroutines), oldest first.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.BeginFrame();

            if (s_Operations.Count > 0)
            {
                AsyncOperation[] ops = s_Operations.ToArray();
                s_Operations.Clear();
                foreach (AsyncOperation op in ops) op.Complete();
            }

            RunPendingStarts();

            int n = s_Updatables.Count;
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour mb = s_Updatables[i];
                if (mb.m_Live && mb.m_Started) Call(mb.Messages.Update, mb);
            }

            n = s_Coroutines.Count;
            for (int i = 0; i < n; i++)
            {
                Coroutine c = s_Coroutines[i];
                if (!c.m_Done && c.Ready) c.Advance();
            }
            s_Coroutines.RemoveAll(c => c.m_Done);

            n = s_Updatables.Count;
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour mb = s_Updatables[i];
                if (mb.m_Live && mb.m_Started) Call(mb.Messages.LateUpdate, mb);
            }
            s_Updatables.RemoveAll(mb =>
            {
                if (mb.m_Live) return false;
                mb.m_InUpdateList = false;
                return true;
            });

            ProcessDestroys();
            SceneManager.ProcessPendingLoad();
            Input.EndFrame();
        }

        public static void SendApplicationPause(bool pauseStatus)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Destroyed && mb.m_GameObject.m_ActiveInHierarchy) Call(mb.Messages.OnApplicationPause, mb, pauseStatus);
            }
        }

        public static void SendApplicationFocus(bool hasFocus)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Destroyed && mb.m_GameObject.m_ActiveInHierarchy) Call(mb.Messages.OnApplicationFocus, mb, hasFocus);
            }
        }

        public static void SendApplicationQuit()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Destroyed && mb.m_GameObject.m_ActiveInHierarchy) Call(mb.Messages.OnApplicationQuit, mb);
            }
        }

        /// <summary>
        /// Destroys every object (DontDestroyOnLoad ones too, with their OnDisable/OnDestroy), drops
        /// coroutines, pending work and log listeners, and sets the clock, input and scene back to the start.
        /// </summary>
        public static void Reset()
        {
            Application.ResetState();
            foreach (GameObject go in s_Scene.ToArray())
            {
                if (!go.m_Destroyed && go.transform.m_Parent == null) DestroyNow(go);
            }
            foreach (GameObject go in s_Scene.ToArray()) DestroyNow(go);
            s_Scene.Clear();
            s_Behaviours.Clear();
            s_Updatables.Clear();
            s_PendingStart.Clear();
            s_PendingDestroy.Clear();
            foreach (Coroutine c in s_Coroutines) c.Stop();
            s_Coroutines.Clear();
            s_Operations.Clear();
            Exceptions.Clear();
            Time.ResetClock();
            Input.Clear();
            SceneManager.ResetState();
            PlayerPrefs.Forget();
            Analytics.Analytics.Clear();
        }

        // ----- internals used by the other engine types -----

        internal static List<GameObject> SceneObjects()
        {
            return s_Scene;
        }

        /// <summary>Puts a dormant hierarchy into the scene and activates it.</summary>
        internal static void AddToScene(GameObject root)
        {
            MarkInScene(root);
            root.UpdateHierarchyActive();
        }

        private static void MarkInScene(GameObject go)
        {
            go.m_InScene = true;
            s_Scene.Add(go);
            foreach (Transform child in go.transform.m_Children) MarkInScene(child.m_GameObject);
        }

        internal static void RegisterBehaviour(MonoBehaviour mb)
        {
            s_Behaviours.Add(mb);
        }

        internal static void BehaviourEnabled(MonoBehaviour mb)
        {
            if (!mb.m_Started && !mb.m_StartQueued)
            {
                mb.m_StartQueued = true;
                s_PendingStart.Add(mb);
            }
            if (!mb.m_InUpdateList && mb.Messages.Updates)
            {
                mb.m_InUpdateList = true;
                s_Updatables.Add(mb);
            }
        }

        private static void RunPendingStarts()
        {
            while (s_PendingStart.Count > 0)
            {
                MonoBehaviour[] batch = s_PendingStart.ToArray();
                s_PendingStart.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    mb.m_StartQueued = false;
                    if (mb.m_Started || !mb.m_Live) continue;
                    mb.m_Started = true;
                    Call(mb.Messages.Start, mb);
                }
            }
        }

        internal static void AddCoroutine(Coroutine c)
        {
            s_Coroutines.Add(c);
        }

        internal static void AddOperation(AsyncOperation op)
        {
            s_Operations.Add(op);
        }

        internal static void Call(Action<MonoBehaviour> message, MonoBehaviour mb)
        {
            if (message == null) return;
            try
            {
                message(mb);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void Call(Action<MonoBehaviour, bool> message, MonoBehaviour mb, bool value)
        {
            if (message == null) return;
            try
            {
                message(mb, value);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // ----- destruction -----

        internal static void QueueDestroy(Object obj)
        {
            if (obj.m_DestroyQueued) return;
            obj.m_DestroyQueued = true;
            s_PendingDestroy.Add(obj);
        }

        private static void ProcessDestroys()
        {
            while (s_PendingDestroy.Count > 0)
            {
                Object[] batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object obj in batch)
                {
                    obj.m_DestroyQueued = false;
                    DestroyNow(obj);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                DestroyComponent(c);
                return;
            }
            obj.DestroyInternal();
        }

        private static void DestroyGameObject(GameObject go)
        {
            if (go.m_Dying) return;
            MarkDying(go);
            go.UpdateHierarchyActive();
            SendDestroyMessages(go);
            go.transform.DetachRaw();
            Finish(go);
        }

        private static void MarkDying(GameObject go)
        {
            go.m_Dying = true;
            foreach (Component c in go.m_Components) c.m_Dying = true;
            foreach (Transform child in go.transform.m_Children) MarkDying(child.m_GameObject);
        }

        private static void SendDestroyMessages(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!c.m_Destroyed) c.SendDestroyMessages();
            }
            foreach (Transform child in go.transform.ChildrenSnapshot()) SendDestroyMessages(child.m_GameObject);
        }

        private static void Finish(GameObject go)
        {
            foreach (Transform child in go.transform.ChildrenSnapshot()) Finish(child.m_GameObject);
            foreach (Component c in go.m_Components)
            {
                if (c.m_Destroyed) continue;
                c.DestroyInternal();
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.m_Awoken) RemoveRef(s_Behaviours, mb);
            }
            if (go.m_InScene) RemoveRef(s_Scene, go);
            go.m_ActiveInHierarchy = false;
            go.DestroyInternal();
        }

        private static void DestroyComponent(Component c)
        {
            if (c is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + c.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                return;
            }
            if (c.m_Dying) return;
            c.m_Dying = true;
            c.SendDestroyMessages();
            if (!ReferenceEquals(c.m_GameObject, null)) RemoveRef(c.m_GameObject.m_Components, c);
            c.DestroyInternal();
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.m_Awoken) RemoveRef(s_Behaviours, mb);
        }

        /// <summary>Removes this very item (Object.Equals takes all destroyed objects as equal).</summary>
        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (ReferenceEquals(list[i], item))
                {
                    list.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>Destroys every root GameObject not kept by DontDestroyOnLoad (a scene unload).</summary>
        internal static void UnloadSceneObjects()
        {
            foreach (GameObject go in s_Scene.ToArray())
            {
                if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_DontDestroyOnLoad) DestroyNow(go);
            }
        }
    }

    /// <summary>The MonoBehaviour messages a type answers, found once per type (any access level, most derived declaration).</summary>
    internal sealed class MessageTable
    {
        private static readonly Dictionary<Type, MessageTable> s_Tables = new Dictionary<Type, MessageTable>();

        /// <summary>
        /// Only these ten messages are looked up, so a behaviour's FixedUpdate, OnGUI or any other
        /// Unity message is never called in this stub, unlike Unity, which sends them.
        /// </summary>
        internal Action<MonoBehaviour> Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit;
        internal Action<MonoBehaviour, bool> OnApplicationPause, OnApplicationFocus;

        internal bool Updates { get { return Update != null || LateUpdate != null; } }

        internal static MessageTable For(Type type)
        {
            MessageTable table;
            if (s_Tables.TryGetValue(type, out table)) return table;
            table = new MessageTable();
            table.Awake = Build(type, "Awake");
            table.OnEnable = Build(type, "OnEnable");
            table.Start = Build(type, "Start");
            table.Update = Build(type, "Update");
            table.LateUpdate = Build(type, "LateUpdate");
            table.OnDisable = Build(type, "OnDisable");
            table.OnDestroy = Build(type, "OnDestroy");
            table.OnApplicationQuit = Build(type, "OnApplicationQuit");
            table.OnApplicationPause = BuildBool(type, "OnApplicationPause");
            table.OnApplicationFocus = BuildBool(type, "OnApplicationFocus");
            s_Tables[type] = table;
            return table;
        }

        private static MethodInfo Find(Type type, string name, Type[] parameters)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
                if (m != null && !m.IsAbstract && !m.ContainsGenericParameters) return m;
            }
            return null;
        }

        private static Action<MonoBehaviour> Build(Type type, string name)
        {
            // The return type is not checked. A Start declared to return IEnumerator is still
            // called, but the iterator it returns is dropped, so its body never runs. Unity
            // instead runs such a Start as a coroutine.
            MethodInfo m = Find(type, name, Type.EmptyTypes);
            if (m == null) return null;
            ParameterExpression p = Expression.Parameter(typeof(MonoBehaviour), "mb");
            Expression call = Expression.Call(Expression.Convert(p, m.DeclaringType), m);
            return Expression.Lambda<Action<MonoBehaviour>>(call, p).Compile();
        }

        private static Action<MonoBehaviour, bool> BuildBool(Type type, string name)
        {
            MethodInfo m = Find(type, name, new[] { typeof(bool) });
            if (m == null) return null;
            ParameterExpression p = Expression.Parameter(typeof(MonoBehaviour), "mb");
            ParameterExpression v = Expression.Parameter(typeof(bool), "value");
            Expression call = Expression.Call(Expression.Convert(p, m.DeclaringType), m, v);
            return Expression.Lambda<Action<MonoBehaviour, bool>>(call, p, v).Compile();
        }
    }

    /// <summary>The stand-in's clock, advanced by EngineLoop.Step.</summary>
    public static class Time
    {
        internal static double s_Time;
        private static double s_Realtime;
        private static float s_DeltaTime;
        private static float s_UnscaledDeltaTime;
        private static int s_FrameCount;
        private static float s_TimeScale = 1f;

        public static float time { get { return (float)s_Time; } }
        public static float deltaTime { get { return s_DeltaTime; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
        /// <summary>
        /// Real time moves only by the dt handed to Step, so it stands still within a frame, unlike
        /// Unity, which reads the system clock on each call. For example, two calls of Step(0.5f)
        /// give exactly 1, however long they took.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)s_Realtime; } }
        public static int frameCount { get { return s_FrameCount; } }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value; }
        }

        internal static void Advance(float dt)
        {
            s_FrameCount++;
            s_UnscaledDeltaTime = dt;
            // Scaled delta has no upper bound here. Step(1f) at timeScale 1 gives deltaTime 1,
            // whereas Unity never reports more than Time.maximumDeltaTime.
            s_DeltaTime = dt * s_TimeScale;
            s_Time += s_DeltaTime;
            s_Realtime += dt;
        }

        internal static void ResetClock()
        {
            s_Time = 0;
            s_Realtime = 0;
            s_DeltaTime = 0f;
            s_UnscaledDeltaTime = 0f;
            s_FrameCount = 0;
            s_TimeScale = 1f;
        }
    }
}
