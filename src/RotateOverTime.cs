/*
 * Spins the object about its local Z axis by RotateRate degrees each frame, except while paused.
 */
using UnityEngine;

public class RotateOverTime : MonoBehaviour
{
    [SerializeField]
    float RotateRate = 1f;

    void Update()
    {
        if (Time.timeScale == 0)
        {
            return;
        }

        transform.Rotate(new Vector3(0, 0, RotateRate));
    }
}
