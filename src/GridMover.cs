/*
 * Holds movement directions, defaulting to AdjacentDirections.TWO_AXIS.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletec
{
    public class GridMover : MonoBehaviour
    {
        public List<Vector2> Directions = AdjacentDirections.TWO_AXIS;
    }
}
