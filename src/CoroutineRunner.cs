using System;
using System.Collections;
using UnityEngine;

namespace Briletec {
    /// <summary>
    /// Provides simple extension to start a coroutine.
    /// </summary>
    public class CoroutineRunner : MonoBehaviour {
        /// <summary>
        /// Invokes the given action in the next frame.
        /// </summary>
        public void InvokeNextFrame(Action action) {
            // The coroutine runs on this component, so the action never runs if its GameObject is
            // disabled or destroyed before the next frame.
            StartCoroutine(InvokeNextFrameCoroutine(action));
        }

        /// <summary>
        /// Coroutine that shortest possible way waits till the next frame.
        /// </summary>
        private static IEnumerator InvokeNextFrameCoroutine(Action action) {
            yield return null;
            // A null action throws here, one frame after the call and not at the call itself.
            action.Invoke();
        }
    }
}
