// Stand-in for Unity IAP's hidden callback object (UnityEngine.Purchasing), written for this project's callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Hidden object that delivers the store's answers on a later frame, as the store's callbacks
    /// arrive. Made on first use, kept across scene loads, made anew after an engine reset.
    /// </summary>
    internal class PurchasingStandInFrame : MonoBehaviour
    {
        static PurchasingStandInFrame instance;

        readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();

        internal static void Later(Action action)
        {
            if (instance == null)
            {
                var go = new GameObject("PurchasingStandIn");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<PurchasingStandInFrame>();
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
