// Stand-in for Realistic Car Controller (RCC_CarControllerV3, RCC_Settings): no physics; the
// car drives straight ahead at its speed while its Rigidbody is not frozen.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    /// <summary>km/h; the host sets it as the player's throttle would.</summary>
    public float speed;
    public float maxEngineSoundVolume = 1f;

    private void Update()
    {
        // A frozen body has no velocity, so its speed reads 0.
        if (GetComponent<Rigidbody>().constraints == RigidbodyConstraints.FreezeAll)
            speed = 0;
        else
            transform.position = transform.position + transform.forward * (speed / 3.6f * Time.deltaTime);
    }
}

public class RCC_Settings
{
    private static RCC_Settings instance;

    public static RCC_Settings Instance => instance ?? (instance = new RCC_Settings());

    public bool useSteeringWheelForSteering;
    public bool useAccelerometerForSteering;
}
