/*
 * Grid cell component that keeps a logical position apart from its world placement. Pos never
 * moves the transform; only VisualPos does. Of the touch callbacks, only the tap can be
 * overridden.
 */
using UnityEngine;

namespace Briletec
{
    public class BasicCell : MonoBehaviour, ITouchableObject
    {
        private Vector2 pos;
        private Vector2 visualPos;

        public virtual Vector2 Pos
        {
            get
            {
                return pos;
            }
            set
            {
                pos = value;
            }
        }

        public Vector2 VisualPos
        {
            get
            {
                return visualPos;
            }
            set
            {
                visualPos = value;
                // Maps the grid to the world ground plane: (3, 2) becomes (3, 0, -2).
                gameObject.transform.position = new Vector3(visualPos.x, 0, -visualPos.y);
            }
        }

        public virtual void OnTouchTap()
        {
        }

        public void OnTouchDown()
        {
        }

        public void OnTouchUp()
        {
        }
    }
}
