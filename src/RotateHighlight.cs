/*
 * Spins its object 25 degrees per second about Vector3.back, independent of frame rate.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletec {
  public class RotateHighlight : MonoBehaviour {
    const int Speed = 25;
    void Update() {
      transform.Rotate(Vector3.back, Speed * Time.deltaTime);
    }
  }
}
