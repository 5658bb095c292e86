/*
 * Raises and lowers a barrier arm while anything is inside this object's trigger collider, whose
 * mesh is hidden so only the zone acts. Trigger enter and exit only switch the state; Update moves
 * the arm a step per frame toward it. Rotation is read back through Unity's Euler angles, where x
 * is reported within 0–90 or 270–360, so the angle checks work on wrapped values.
 */
using UnityEngine;

namespace ParkingGame
{
    public sealed class GateBarrier : MonoBehaviour
    {
        [SerializeField]
        Transform _gateBarrier;
        public bool invertDirection;

        private GateBarrierState _gateBarrierState;

        /// <summary>
        /// Raised angle in degrees; at the default 50 degrees per second the arm rises 80 degrees
        /// in about 1.6 s.
        /// </summary>
        [SerializeField]
        private float _gateBarrierAngle = 80f;
        [SerializeField]
        private float _animationSpeed = 50f;

        private void Awake()
        {
            DisableVisible();
        }

        private void OnTriggerEnter(Collider other)
        {
            // Any collider of any kind starts the raise.
            _gateBarrierState = GateBarrierState.MoveUp;
            Debug.Log("Gate Barrier Trigger");
        }

        private void OnTriggerExit(Collider other)
        {
            _gateBarrierState = GateBarrierState.MoveDown;
        }

        private void Update()
        {
            GateBarrierAnimate();
        }

        private void DisableVisible()
        {
            GetComponent<MeshRenderer>().enabled = false;
        }

        private void GateBarrierAnimate()
        {
            // MoveUp and MoveDown are transient; once finished the state becomes Up or Down and
            // this method changes nothing more.
            if (_gateBarrierState == GateBarrierState.MoveUp)
            {
                if (!invertDirection)
                {
                    // Raising turns about world -X, so local x drops from 0 and wraps to just
                    // under 360, heading for 280 (360 minus 80). It keeps turning while x is still
                    // at rest (0.1 or less) or above 280, then snaps to exactly -80 and settles in
                    // Up.
                    if (_gateBarrier.transform.localRotation.eulerAngles.x <= 0.1f || _gateBarrier.transform.localRotation.eulerAngles.x > 360 - _gateBarrierAngle)
                    {
                        _gateBarrier.Rotate(new Vector3(-1, 0, 0), Time.deltaTime * _animationSpeed, Space.World);
                    }
                    else
                    {
                        _gateBarrier.transform.localRotation = Quaternion.Euler(new Vector3(-_gateBarrierAngle, 0, 0));
                        _gateBarrierState = GateBarrierState.Up;
                    }
                }
                else
                {
                    if (_gateBarrier.transform.localRotation.eulerAngles.x <= 0.1f || _gateBarrier.transform.localRotation.eulerAngles.x > 360 - _gateBarrierAngle)
                    {
                        _gateBarrier.Rotate(new Vector3(-1, 0, 0), Time.deltaTime * _animationSpeed, Space.World);
                    }
                    else
                    {
                        // In the inverted branch the arm stops where the last step left it,
                        // without snapping.
                        _gateBarrierState = GateBarrierState.Up;
                    }
                    Debug.Log("Angle: " + _gateBarrier.transform.localRotation.eulerAngles.x);
                }
            }
            else if (_gateBarrierState == GateBarrierState.MoveDown)
            {
                if (!invertDirection)
                {
                    if (_gateBarrier.transform.localRotation.eulerAngles.x >= 0f)
                    {
                        // Once x wraps from 360 past level (it reads 0–90 there), the barrier
                        // snaps to exactly 0, however far the last frame's step overshot.
                        if (_gateBarrier.transform.localRotation.eulerAngles.x < 90f)
                        {
                            _gateBarrier.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                            _gateBarrierState = GateBarrierState.Down;
                        }
                        else
                        {
                            // Turning the other way brings x back up toward 360 until it wraps.
                            _gateBarrier.Rotate(new Vector3(-1, 0, 0), -Time.deltaTime * _animationSpeed, Space.World);
                        }
                    }
                    else
                    {
                        _gateBarrier.Rotate(new Vector3(-1, 0, 0), -Time.deltaTime * _animationSpeed, Space.World);
                    }
                }
                else
                {
                    if (_gateBarrier.transform.localRotation.eulerAngles.x >= 0f)
                    {
                        if (_gateBarrier.transform.localRotation.eulerAngles.x < 90f)
                        {
                            // As when raising, the inverted branch sets Down without snapping to
                            // level.
                            _gateBarrierState = GateBarrierState.Down;
                        }
                        else
                        {
                            _gateBarrier.Rotate(new Vector3(-1, 0, 0), -Time.deltaTime * _animationSpeed, Space.World);
                        }
                    }
                    else
                    {
                        _gateBarrier.Rotate(new Vector3(-1, 0, 0), -Time.deltaTime * _animationSpeed, Space.World);
                    }
                }
            }
        }
    }
}
