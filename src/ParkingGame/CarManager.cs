/*
 * Freezes and releases the player car's Rigidbody in response to game events and decides whether a
 * finished parking counts. Any collision fires "RestartByCollision" and freezes the car.
 * "CheckParking" fires "SuccessfulParking" when the RCC speed is 30 or less, and the same StopCar
 * handler then freezes the car. "ResumeGame" and "StopRewind" unfreeze it and set the engine
 * volume back to 0.85.
 */
using UnityEngine;
using InitScriptName;

namespace ParkingGame
{
    public class CarManager : MonoBehaviour
    {
        [SerializeField]
        private RCC_CarControllerV3 _car;

        /// <summary>
        /// Read through ParkingSize and used as the final checkpoint's local scale.
        /// </summary>
        [SerializeField]
        private Vector3 _parkingSize;

        private bool _isMoved;

        public Vector3 ParkingSize { get { return _parkingSize; } }

        private void OnEnable()
        {
            EventManager.StartListening("StopRewind", ResetMovedCar);
            EventManager.StartListening("CheckParking", CheckParking);
            EventManager.StartListening("SuccessfulParking", StopCar);
            EventManager.StartListening("StopCar", StopCar);
            EventManager.StartListening("ResumeGame", ResumeCar);
        }

        private void OnDisable()
        {
            EventManager.StopListening("StopRewind", ResetMovedCar);
            EventManager.StopListening("CheckParking", CheckParking);
            EventManager.StopListening("SuccessfulParking", StopCar);
            EventManager.StopListening("StopCar", StopCar);
            EventManager.StopListening("ResumeGame", ResumeCar);
        }

        private void Update()
        {
        }

        private bool _inCollision;
        private float _collisionTime;
        private const float _collisionTimeBeforeRestart = 0.0f;
        /// <summary>
        /// Runs for a collision with any collider, with no check on what was hit.
        /// </summary>
        private void OnCollisionEnter(Collision collision)
        {
            EventManager.Trigger("RestartByCollision");
            StopCar();
        }

        private void OnCollisionExit(Collision collision)
        {
            _inCollision = false;
        }

        /// <summary>
        /// A speed of exactly 30 passes and 30.1 does not. On failure nothing fires, and
        /// FinalCheckpoint does not ask again until the car leaves and re-enters both zones.
        /// </summary>
        public void CheckParking()
        {
            if (_car.speed <= 30)
            {
                EventManager.Trigger("SuccessfulParking");
            }
        }

        

        public void ResetMovedCar()
        {
            _isMoved = false;
            _inCollision = false;

            ResumeCar();
        }

        /// <summary>
        /// FreezeAll locks position and rotation on every axis, and a zero maxEngineSoundVolume
        /// silences the engine while stopped.
        /// </summary>
        public void StopCar()
        {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            _car.maxEngineSoundVolume = 0;
        }

        public void ResumeCar()
        {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            _car.maxEngineSoundVolume = 0.85f;
        }
    }
}
