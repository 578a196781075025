/*
 * Draws a two-point line between two transforms every frame, also in edit mode, and tints it from
 * green to red by a length factor. The failure results hide the line, and ResetLine shows it
 * again.
 */
using UnityEngine;

namespace Briletec
{
    [ExecuteInEditMode]
    public class FishingLineScript : MonoBehaviour
    {
        public LineRenderer LineRenderer;
        public Transform StartPoint;
        public Transform EndPoint;

        private void Update()
        {
            LineRenderer.SetPositions(new Vector3[] { StartPoint.position, EndPoint.position });
        }

        public void SetLineLength(float lengthFactor)
        {
            // Color.Lerp clamps the factor: 0 gives green, 1 gives red, and 0.5 gives the
            // midpoint.
            LineRenderer.material.color = Color.Lerp(Color.green, Color.red, lengthFactor);
        }

        public void ResetLine()
        {
            LineRenderer.material.color = Color.white;
            gameObject.SetActive(true);
        }

        public void ResultLineTensionToHigh()
        {
            gameObject.SetActive(false);
        }

        public void ResultFishGotAway()
        {
            gameObject.SetActive(false);
        }

        public void ResultSuccess()
        {
        }
    }
}
