/*
 * While enabled, adds x, y, z degrees to the local Euler angles every 0.015 s; disabling cancels
 * this.
 */
using UnityEngine;

public class SkyboxRotator : MonoBehaviour
{
    public float x;
    public float y;
    public float z;

    void OnEnable()
    {
        InvokeRepeating("Rotate", 0F, 0.015F);
    }

    void Rotate()
    {
        transform.localEulerAngles += new Vector3(x, y,z);
    }

    void OnDisable()
    {
        CancelInvoke();
    }
}
