using UnityEngine;

namespace ParkingGame
{
    /// <summary>
    /// How far behind this vehicle the follow camera stays.
    /// </summary>
    public class SmoothFollowCameraConfig : MonoBehaviour
    {
        public float distance = 6f;
    }
}
