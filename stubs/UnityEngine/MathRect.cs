// Stand-in for the Unity engine's Rect (UnityEngine), written for this project's callers.
namespace UnityEngine
{
    /// <summary>Axis-aligned rectangle given by its corner and size.</summary>
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}
