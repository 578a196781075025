/*
 * Spins a loading indicator about the back axis from a random start angle, turning Speed degrees
 * per second scaled by frame time.
 */
using UnityEngine;

public class LoadingBlockerRotateCircle : MonoBehaviour
{
    public float Speed = -100;

    private void Awake()
    {
        this.transform.Rotate(Vector3.back, Random.value * 360);
    }

    private void Update()
    {
        this.transform.Rotate(Vector3.back, this.Speed * Time.deltaTime);
    }

}
