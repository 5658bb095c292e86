/*
 * Turns the orbit camera on the player's car between fixed views. On "PlayerCarSpawned" it finds
 * the object named "CarCamera", reads its UltimateOrbitCamera one frame end later and fires
 * "InitCamera", which starts a turn to yaw 0. The view setters store a view code and call
 * TargetXAngle, which pins the orbit's x limits to the current yaw and widens them to the target
 * range two frame ends later, with auto-rotation on. Update tightens the trailing limit each frame
 * until the turn ends, and also raises or lowers the y limits for the top view. At the end of a
 * back turn the pose goes to SmoothFollowCamera and "HideOrbitCamera" fires.
 */
using UnityEngine;
using System.Collections;

namespace ParkingGame
{
    public class CameraManager : MonoBehaviour
    {
        [SerializeField]
        private Transform _dynamic;

        /// <summary>
        /// Transform of the scene object named "CarCamera"; its local euler y is the current yaw
        /// and x the pitch that Update compares with the targets.
        /// </summary>
        private Transform _carCamera;
        private Transform _fpsCamera;
        /// <summary>
        /// Null until AttachCameraCoroutine resumes, and Update does nothing while it is null.
        /// </summary>
        private UltimateOrbitCamera _uoc;
        /// <summary>
        /// Target yaw as passed to TargetXAngle (0, 90, 180 or 270), kept without the ±360 shift
        /// that TargetXAngle may apply to its local copy.
        /// </summary>
        private float _targetXAngle;
        /// <summary>
        /// Set by TargetXAngle and cleared by ContinueCoroutine; while true, Update skips the turn
        /// checks so the pinned limits are not changed before the range is applied.
        /// </summary>
        private bool _lock;
        private bool _isEnableTop;
        private bool _isDisableTop;
        /// <summary>
        /// Last view code (0 top, 2 back, 4 left, 6 right, 8 front); -1 matches none, so the first
        /// setter call always runs, and a setter returns early when its own code is already stored.
        /// </summary>
        private int currentCameraView = -1;
        /// <summary>
        /// Lets Update disable the orbit camera's Camera and AudioListener on the first frame _uoc
        /// is set.
        /// </summary>
        private bool callOnlyOnce;

        /// <summary>
        /// Set only by SetBackCamera and cleared by ShowOrbitCamera and HideOrbitCamera; when a
        /// turn ends while it is true, Update hands off to SmoothFollowCamera.
        /// </summary>
        private bool goToBackCamera;

        private bool manualRotate;
        private float manualCurrentAngle;
        private float manualTargetAngle;
        float t = 0.0f;

        private void OnEnable()
        {
            // Each subscription is mirrored in OnDisable; one without a matching StopListening
            // would stay in the static EventManager table after this object is disabled.
            EventManager.StartListening("PlayerCarSpawned", AttachCamera);
            EventManager.StartListening("InitCamera", SetBackCameraInit);
            EventManager.StartListening("ShowOrbitCamera", ShowOrbitCamera);
            EventManager.StartListening("HideOrbitCamera", HideOrbitCamera);
        }

        private void OnDisable()
        {
            EventManager.StopListening("PlayerCarSpawned", AttachCamera);
            EventManager.StopListening("InitCamera", SetBackCameraInit);
            EventManager.StopListening("ShowOrbitCamera", ShowOrbitCamera);
            EventManager.StopListening("HideOrbitCamera", HideOrbitCamera);
        }

        void Start()
        {

        }

        void Update()
        {
            // Nothing runs until AttachCameraCoroutine has found the orbit component.
            if (_uoc != null)
            {
                if (!callOnlyOnce)
                {
                    callOnlyOnce = true;
                    HideCamera();
                }

                if (!_lock)
                {
                    // autoRotateOn is true only between ContinueCoroutine and the end of a turn.
                    if (_uoc.autoRotateOn)
                    {
                        // Positive speed turns toward higher yaw, so the lower limit follows the
                        // camera; for example, from 0 to 90, xMinLimit takes the rounded yaw each
                        // frame while xMaxLimit stays 90.
                        if (_uoc.autoRotateSpeed > 0)
                        {
                            _uoc.xMinLimit = Mathf.Round(_carCamera.localRotation.eulerAngles.y);
                            // The turn ends when the rounded yaw equals _targetXAngle or the
                            // rounded limit gap, taken % 360, lies in -15..15. C# % keeps the left
                            // operand's sign, so -350 % 360 stays -350 and does not end the turn.
                            // Example: limits 78 and 90 give -12, which ends it.
                            if ((Mathf.Round(_carCamera.localRotation.eulerAngles.y) == _targetXAngle) || ((Mathf.Round(_uoc.xMinLimit - _uoc.xMaxLimit) % 360) >= -15 && (Mathf.Round(_uoc.xMinLimit - _uoc.xMaxLimit) % 360) <= 15))
                            {
                                _uoc.autoRotateOn = false;
                                // Both limits go to the unshifted target, so a turn from 350 to
                                // 360 ends with both limits at 0.
                                _uoc.xMinLimit = _targetXAngle;
                                _uoc.xMaxLimit = _targetXAngle;

                                if (goToBackCamera)
                                {
                                    // The pose is copied before "HideOrbitCamera" fires, because
                                    // that event's handler here disables the orbit camera and
                                    // clears goToBackCamera.
                                    SmoothFollowCamera.instance.tempPosition = _uoc.transform.position;
                                    SmoothFollowCamera.instance.tempRotation = _uoc.transform.rotation;
                                    EventManager.Trigger("HideOrbitCamera");
                                }
                            }
                        }
                        else if (_uoc.autoRotateSpeed < 0)
                        {
                            // Negative speed turns toward lower yaw, so the upper limit follows
                            // the camera while the lower one stays at the target.
                            _uoc.xMaxLimit = Mathf.Round(_carCamera.localRotation.eulerAngles.y);
                            if ((Mathf.Round(_carCamera.localRotation.eulerAngles.y) == _targetXAngle) || ((Mathf.Round(_uoc.xMinLimit - _uoc.xMaxLimit) % 360) >= -15 && (Mathf.Round(_uoc.xMinLimit - _uoc.xMaxLimit) % 360) <= 15))
                            {
                                _uoc.autoRotateOn = false;
                                _uoc.xMinLimit = _targetXAngle;
                                _uoc.xMaxLimit = _targetXAngle;

                                if (goToBackCamera)
                                {
                                    SmoothFollowCamera.instance.tempPosition = _uoc.transform.position;
                                    SmoothFollowCamera.instance.tempRotation = _uoc.transform.rotation;
                                    EventManager.Trigger("HideOrbitCamera");
                                }
                            }
                        }
                    }
                }

                // Raises both pitch limits by 50 degrees per second, about 0.83 per frame at 60
                // fps, until the rounded pitch or either limit reaches 90, then sets both limits
                // to 90.
                if (_isEnableTop)
                {
                    if (Mathf.Round(_carCamera.localRotation.eulerAngles.x) < 90 && _uoc.yMinLimit < 90 && _uoc.yMaxLimit < 90)
                    {
                        _uoc.yMinLimit += Time.deltaTime * 50;
                        _uoc.yMaxLimit += Time.deltaTime * 50;
                    }
                    else
                    {
                        _isEnableTop = false;
                        _uoc.yMinLimit = 90;
                        _uoc.yMaxLimit = 90;
                    }
                }

                // Lowering stops once the rounded pitch is 25 or less; the limits are not set to a
                // fixed value, so they keep their last stepped value.
                if (_isDisableTop)
                {
                    if (Mathf.Round(_carCamera.localRotation.eulerAngles.x) > 25)
                    {
                        _uoc.yMinLimit -= Time.deltaTime * 50;
                        _uoc.yMaxLimit -= Time.deltaTime * 50;
                    }
                    else
                    {
                        _isDisableTop = false;
                    }
                }
            }
        }

        /// <summary>
        /// Any exception, such as a NullReferenceException from a missing Camera or AudioListener,
        /// is caught and ignored here.
        /// </summary>
        private void HideCamera()
        {
            try
            {
                _uoc.GetComponent<Camera>().enabled = false;
                _uoc.GetComponent<AudioListener>().enabled = false;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Unlike HideCamera, exceptions reach the caller, for example when "ShowOrbitCamera" fires
        /// before _uoc is set.
        /// </summary>
        private void ShowCamera()
        {
            _uoc.GetComponent<Camera>().enabled = true;
            _uoc.GetComponent<AudioListener>().enabled = true;
        }

        private void AttachCamera()
        {
            StartCoroutine(AttachCameraCoroutine());
        }

        /// <summary>
        /// The camera is found by name at once, but the orbit component is read only after
        /// WaitForEndOfFrame. If no object is named "CarCamera", Find returns null and .transform
        /// throws.
        /// </summary>
        private IEnumerator AttachCameraCoroutine()
        {
            _carCamera = GameObject.Find("CarCamera").transform;
            yield return new WaitForEndOfFrame();
            _uoc = _carCamera.GetComponent<UltimateOrbitCamera>();

            EventManager.Trigger("InitCamera");
        }

        /// <summary>
        /// Chooses the shorter turn direction. Example: yaw 350 to target 0 gives a gap of 350,
        /// over 180, so the target becomes 360, speed is +50 and the range is 350..360. Example:
        /// yaw 10 to 270 gives a target of -90, speed -50 and range -90..10.
        /// </summary>
        private void TargetXAngle(float targetAngle)
        {
            _lock = true;
            // Euler angles are already in 0..360, so % 360 only maps a rounded 360 (from 359.6) to
            // 0.
            var cAngle = Mathf.Round(_carCamera.localRotation.eulerAngles.y) % 360;
            _targetXAngle = targetAngle;
            if (Mathf.Abs(cAngle - targetAngle) > 180.0f)
            {
                _targetXAngle = targetAngle;
                if (cAngle < targetAngle)
                    targetAngle -= 360.0f;
                else
                    targetAngle += 360.0f;
            }

            var minLimit = 0.0f;
            var maxLimit = 0.0f;

            if (cAngle <= targetAngle)
            {
                // Auto-rotation stays off here; ContinueCoroutine turns it on after the range is
                // applied.
                _uoc.autoRotateOn = false;
                _uoc.autoRotateSpeed = 50;
                minLimit = cAngle;
                maxLimit = targetAngle;
            }
            else
            {
                _uoc.autoRotateOn = false;
                _uoc.autoRotateSpeed = -50;
                minLimit = targetAngle;
                maxLimit = cAngle;
            }

            // Both limits first collapse to the current yaw, so the camera holds still until
            // ContinueCoroutine widens them.
            _uoc.xMinLimit = cAngle;
            _uoc.xMaxLimit = cAngle;
            StartCoroutine(ContinueCoroutine(minLimit, maxLimit));
        }

        /// <summary>
        /// Waits two frame ends, then applies the range, starts rotation and clears _lock. If
        /// TargetXAngle runs again before that, a second coroutine starts, and each one applies its
        /// own limits when it resumes.
        /// </summary>
        private IEnumerator ContinueCoroutine(float minLimit, float maxLimit)
        {
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            _uoc.xMinLimit = minLimit;
            _uoc.xMaxLimit = maxLimit;
            _uoc.autoRotateOn = true;
            _lock = false;
        }

        /// <summary>
        /// Throws a NullReferenceException if called before "PlayerCarSpawned" has set _carCamera.
        /// </summary>
        public Camera GetCurrentCamera()
        {
            if (_carCamera.gameObject)
                return _carCamera.GetComponent<Camera>();

            return null;
        }

        public Camera GetFpsCamera()
        {
            return null;
        }

        /// <summary>
        /// Lowers the pitch toward 25, cancels any top raise and turns to yaw 180.
        /// </summary>
        public void SetFrontCamera()
        {
            if (currentCameraView != 8)
            {
                currentCameraView = 8;
                EventManager.Trigger("ShowOrbitCamera");
                _isDisableTop = true;
                _isEnableTop = false;
                TargetXAngle(180);
            }
        }

        /// <summary>
        /// Same as the front view, with code 4 and yaw 90.
        /// </summary>
        public void SetLeftCamera()
        {
            if (currentCameraView != 4)
            {
                currentCameraView = 4;
                EventManager.Trigger("ShowOrbitCamera");
                _isDisableTop = true;
                _isEnableTop = false;
                TargetXAngle(90);
            }
        }

        /// <summary>
        /// Same as the front view, with code 6 and yaw 270.
        /// </summary>
        public void SetRightCamera()
        {
            if (currentCameraView != 6)
            {
                currentCameraView = 6;
                EventManager.Trigger("ShowOrbitCamera");
                _isDisableTop = true;
                _isEnableTop = false;
                TargetXAngle(270);
            }
        }

        /// <summary>
        /// Handler for "InitCamera". It leaves currentCameraView and goToBackCamera untouched, so
        /// this first turn does not fire "HideOrbitCamera" when it ends.
        /// </summary>
        public void SetBackCameraInit()
        {
            _isDisableTop = true;
            _isEnableTop = false;
            TargetXAngle(0);
        }

        /// <summary>
        /// Fires no "ShowOrbitCamera", so this call does not re-enable the orbit camera. Setting
        /// goToBackCamera makes the end of the turn hand off and hide it.
        /// </summary>
        public void SetBackCamera()
        {
            if (currentCameraView != 2)
            {
                currentCameraView = 2;
                goToBackCamera = true;
                _isDisableTop = true;
                _isEnableTop = false;
                TargetXAngle(0);
            }
        }

        /// <summary>
        /// Changes only the pitch: both y limits are pinned to the current pitch, and Update then
        /// raises them to 90.
        /// </summary>
        public void SetTopCamera()
        {
            if (currentCameraView != 0)
            {
                currentCameraView = 0;
                EventManager.Trigger("ShowOrbitCamera"); 
                _isEnableTop = true;
                _isDisableTop = false;

                float currentAngleX = _carCamera.localRotation.eulerAngles.x;
                _uoc.yMinLimit = currentAngleX;
                _uoc.yMaxLimit = currentAngleX;
            }
        }

        private void SelectFpsCamera()
        {
            _carCamera.gameObject.SetActive(false);
        }

        /// <summary>
        /// Another view was chosen, so a back turn still under way no longer hands off.
        /// </summary>
        public void ShowOrbitCamera()
        {
            goToBackCamera = false;
            ShowCamera();
        }

        /// <summary>
        /// Storing code 2 makes a following SetBackCamera return early, while the other setters
        /// still run.
        /// </summary>
        public void HideOrbitCamera()
        {
            currentCameraView = 2;
            HideCamera();
            goToBackCamera = false;
        }
    }
}
