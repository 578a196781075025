/*
 * At Start, combines the meshes under this object for static batching.
 */
using UnityEngine;

public class StaticBatchHelper : MonoBehaviour
{
  void Start()
  {
    StaticBatchingUtility.Combine(gameObject);
  }
}
