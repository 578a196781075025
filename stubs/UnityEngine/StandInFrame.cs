// Stub-only helper of the stand-ins (UnityEngine): a hidden object that delivers an outside service's answers (store, ads, Play Games) on a later frame, as their callbacks arrive.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Hidden object that delivers answers on a later frame, as a service's callbacks arrive. Made on first use, kept across scene loads, made anew after an engine reset.
    /// </summary>
    internal class StandInFrame : MonoBehaviour
    {
        static StandInFrame instance;

        readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();

        internal static void Later(Action action)
        {
            if (instance == null)
            {
                var go = new GameObject("StandInFrame");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<StandInFrame>();
            }
            instance.pending.Add(new KeyValuePair<int, Action>(Time.frameCount, action));
        }

        void Update()
        {
            var due = pending.FindAll(p => p.Key < Time.frameCount);
            pending.RemoveAll(p => p.Key < Time.frameCount);
            foreach (var p in due)
            {
                // A failing callback is logged, as the engine logs it, and the other answers still run.
                try
                {
                    p.Value();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
