// Stand-in for the UltimateOrbitCamera asset: no mouse or touch input; it turns its object's
// yaw at autoRotateSpeed degrees a second while autoRotateOn, holding yaw within the x limits
// and pitch within the y limits.
using System;
using UnityEngine;

public class UltimateOrbitCamera : MonoBehaviour
{
    public bool autoRotateOn;
    public float autoRotateSpeed;
    public float xMinLimit = -360f, xMaxLimit = 360f;
    public float yMinLimit = -20f, yMaxLimit = 80f;

    private float yaw, pitch;

    private void Start()
    {
        yaw = transform.localRotation.eulerAngles.y;
        pitch = transform.localRotation.eulerAngles.x;
    }

    private void Update()
    {
        if (autoRotateOn)
            yaw += autoRotateSpeed * Time.deltaTime;
        yaw = Math.Max(xMinLimit, Math.Min(xMaxLimit, yaw));
        pitch = Math.Max(yMinLimit, Math.Min(yMaxLimit, pitch));
        transform.localRotation = Quaternion.Euler(pitch, yaw, 0);
    }
}
