/*
 * Spins its object about the z axis at speed degrees per second, scaled by frame time.
 */
using UnityEngine;

public class RotateFish : MonoBehaviour {
    public int speed = 100;

    void Update() {
        transform.Rotate(Vector3.back, -speed * Time.deltaTime);
    }
}
