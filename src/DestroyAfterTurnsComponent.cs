/*
 * Holds a turn counter that OnTurnEnded lowers by one, with no lower bound.
 */
using UnityEngine;

namespace Briletec
{
    public class DestroyAfterTurnsComponent : MonoBehaviour
    {
        public int TurnsLeft;

        public void OnTurnEnded()
        {
            TurnsLeft--;
        }
    }
}
