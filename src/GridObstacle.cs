/*
 * Empty component outside the Briletec namespace, with no data or behaviour.
 */
using UnityEngine;

public class GridObstacle : MonoBehaviour
{
}
