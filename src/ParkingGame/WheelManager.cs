/*
 * Animates a vehicle's wheels every frame while rotation is allowed. All wheels spin by an angle
 * that builds up from the spline's speed. The front wheels also steer, using the change in the
 * body's yaw since the last frame, scaled up and clamped. Collision restarts stop the wheels and
 * rewinds start them again.
 */
using UnityEngine;

namespace ParkingGame
{
    public sealed class WheelManager : MonoBehaviour
    {
        [SerializeField] private System.Collections.Generic.List<Transform> _wheels;
        [SerializeField] private System.Collections.Generic.List<Transform> _frontWheels;
        [SerializeField] private SWS.splineMove _splineMove;

        private float _wheelAngle;
        private float _wheelSpeed;
        private const float SpeedCoeff = 300f;

        private const float _maxWheelsDeltaY = 60f;

        private float _lastAngle;

        private bool _canRotate = true;

        private void OnEnable()
        {
            EventManager.StartListening("RestartByCollision", StopWheels);
            EventManager.StartListening("StartRewind", StartWheels);
        }

        private void OnDisable()
        {
            EventManager.StopListening("RestartByCollision", StopWheels);
            EventManager.StopListening("StartRewind", StartWheels);
        }

        private void Update()
        {
            if (_canRotate)
            {
                RotateWheel();
            }
        }

        private void RotateWheel()
        {
            _wheelSpeed = _splineMove.speed * SpeedCoeff;

            // Example: a speed of 2 over a 0.02 s frame adds 2 × 300 × 5 × 0.02 = 60 degrees.
            _wheelAngle += Time.deltaTime * _wheelSpeed * 5f;

            Quaternion quaternion = Quaternion.Euler(new Vector3(_wheelAngle, 0, 0));

            foreach (var wheel in _wheels)
            {
                wheel.transform.localRotation = quaternion;
            }

            var angle = transform.localRotation.eulerAngles.y;
            // Euler y lies in 0–360, so turning across 0 gives a jump of about ±360, which the
            // clamp below limits to ±60.
            var newAngle = angle - _lastAngle;
            // Example: a 3° yaw change gives 30° of steering, while an 8° change gives 80°, which
            // is clamped to 60°.
            newAngle *= 10f;

            if (newAngle < -_maxWheelsDeltaY)
            {
                newAngle = -_maxWheelsDeltaY;
            }

            if (newAngle > _maxWheelsDeltaY)
            {
                newAngle = _maxWheelsDeltaY;
            }

            // This field only updates while the wheels rotate. After StartWheels, the first yaw
            // change covers the whole time the wheels were stopped.
            _lastAngle = angle;

            Quaternion frontRotation = Quaternion.Euler(new Vector3(_wheelAngle, newAngle, 0));

            foreach (var wheel in _frontWheels)
            {
                wheel.transform.localRotation = frontRotation;
            }
        }

        public void StopWheels()
        {
            _canRotate = false;
        }

        public void StartWheels()
        {
            _canRotate = true;
        }
    }
}
