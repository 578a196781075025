/*
 * Shows a connection line as locked or free by swapping the material of the MeshRenderer on its
 * GameObject.
 */
using UnityEngine;

namespace Briletec
{
    public class SpotConnectionLineView : MonoBehaviour
    {
        public Material MaterialLocked;
        public Material MaterialFree;
        MeshRenderer meshRenderer;

        void Awake()
        {
            // SetLocked uses this cached renderer, so Awake must run before SetLocked is called.
            meshRenderer = GetComponent<MeshRenderer>();
        }

        public void SetLocked(bool locked)
        {
            meshRenderer.material = locked? MaterialLocked : MaterialFree;
        }
    }       
}
