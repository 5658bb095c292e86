using UnityEngine;

namespace ParkingGame
{
    /// <summary>
    /// Follows the target from defaultDistance behind it. When the orbit camera hides, this one
    /// takes over from the orbit camera's last pose.
    /// </summary>
    public class SmoothFollowCamera : MonoBehaviour
    {
        public static SmoothFollowCamera instance { get; private set; }

        public Transform target;
        public float defaultDistance = 6f;
        [HideInInspector]
        public Vector3 tempPosition;
        [HideInInspector]
        public Quaternion tempRotation;

        [SerializeField]
        private float smoothTime = 0.3f;
        private Vector3 velocity = Vector3.zero;

        private void Awake()
        {
            if (instance != null && instance != this)
            {
                Destroy(gameObject);
                return;
            }
            instance = this;
        }

        private void OnEnable()
        {
            EventManager.StartListening("HideOrbitCamera", TakeOverOrbitCamera);
        }

        private void OnDisable()
        {
            EventManager.StopListening("HideOrbitCamera", TakeOverOrbitCamera);
        }

        private void LateUpdate()
        {
            if (target != null)
            {
                // This moves toward defaultDistance behind the target. A target at the origin
                // facing +z with distance 6 pulls the camera toward (0, 0, -6).
                transform.position = Vector3.SmoothDamp(transform.position, target.position - target.forward * defaultDistance, ref velocity, smoothTime);
                // Lerp clamps t to 1, so a frame longer than smoothTime snaps to the target's
                // rotation. At 0.03 s a frame, each frame covers 10%.
                transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, Time.deltaTime / smoothTime);
            }
        }

        public void SetPosition(Vector3 position, Quaternion rotation)
        {
            transform.position = position;
            transform.rotation = rotation;
        }

        /// <summary>
        /// tempPosition and tempRotation must already hold the orbit camera's pose when
        /// HideOrbitCamera fires.
        /// </summary>
        private void TakeOverOrbitCamera()
        {
            SetPosition(tempPosition, tempRotation);
        }
    }
}
