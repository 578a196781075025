using System.Collections;
using System.Collections.Generic;

namespace Briletec {
    /// <summary>
    /// Utility for coroutines
    /// </summary>
    public class CoroutineTools {

        /// <summary>
        /// Composes the given coroutines sequentially. These will run serial.
        /// </summary>
        /// <returns>The sequential coroutine.</returns>
        /// <param name="sequence">Collection of routines to combine.</param>
        public static IEnumerator Sequence(params IEnumerator[] sequence) {
            // Each routine runs to its end before the next one starts. Yielded values pass through
            // unchanged, so yield instructions inside a routine still take effect under
            // StartCoroutine. The enumerators are used up, so a routine passed twice runs only
            // once.
            for (int i = 0; i < sequence.Length; i++) {
                while (sequence[i].MoveNext()) {
                    yield return sequence[i].Current;
                }
            }
        }

        /// <summary>
        /// Composes the given coroutines sequentially. These will run serial.
        /// </summary>
        /// <returns>The sequential coroutine.</returns>
        /// <param name="sequence">Collection of routines to combine.</param>
        public static IEnumerator Sequence(List<IEnumerator> sequence) {
            // The list is read by index on every step, so items added to it while the sequence
            // runs are also played.
            for (int i = 0; i < sequence.Count; i++) {
                while (sequence[i].MoveNext()) {
                    yield return sequence[i].Current;
                }
            }
        }

    }
}
