/*
 * Shows a traffic light by putting one of four textures into the emission map of the first
 * material on the object's MeshRenderer, and drives the stop area from the same state. SetState is
 * the single entry point: Awake calls it with the inspector value, and other objects call it
 * later. The two flickering states also raise a flag and set an interval. The Flickering
 * coroutine, started in Start, reads that flag and interval on every pass and toggles the emission
 * keyword, so the light blinks.
 */
using UnityEngine;
using System.Collections;

namespace ParkingGame
{
    public class Semaphore : MonoBehaviour
    {
        [SerializeField] private Texture _red;
        [SerializeField] private Texture _orange;
        [SerializeField] private Texture _redAndOrange;
        [SerializeField] private Texture _green;

        [SerializeField] private SemaphoreState _state;
        [SerializeField] private SemaphoreDirection _direction;
        [SerializeField] private GameObject _stopArea;

        private MeshRenderer _meshRenderer;
        /// <summary>
        /// Steady colours clear this flag and flickering colours set it; the coroutine checks it on
        /// every pass.
        /// </summary>
        private bool _isFlickeringAllowed = false;
        [SerializeField] private float _orangeFlickeringInterval = 1.5f;
        [SerializeField] private float _greenFlickeringInterval = 0.75f;
        /// <summary>
        /// This is the coroutine's wait between passes. It stays at 10 seconds until a flickering
        /// state first sets it, and a steady state never changes it back.
        /// </summary>
        private float _flickeringInterval = 10;

        private void Awake()
        {
            _meshRenderer = GetComponent<MeshRenderer>();
            // Awake needs _meshRenderer before this call, because SemaphoreUpdate writes to its
            // material.
            SetState(_state);
        }

        private void Start()
        {
            StartCoroutine(Flickering());
        }

        public void SetState(SemaphoreState state)
        {
            _state = state;
            SemaphoreUpdate();

            if (_stopArea != null)
            {
                // The stop area is active only in Red; every other state, RedAndOrange included,
                // turns it off.
                _stopArea.SetActive(state == SemaphoreState.Red);
            }
        }

        public SemaphoreDirection GetDirection()
        {
            return _direction;
        }

        private void SemaphoreUpdate()
        {
            switch (_state)
            {
                case SemaphoreState.OrangeFlickering:
                    SetColor(_orange, _orangeFlickeringInterval);
                    break;

                case SemaphoreState.Red:
                    SetColor(_red);
                    break;

                case SemaphoreState.RedAndOrange:
                    SetColor(_redAndOrange);
                    break;

                case SemaphoreState.Green:
                    SetColor(_green);
                    break;

                case SemaphoreState.GreenFlickering:
                    SetColor(_green, _greenFlickeringInterval);
                    break;

                case SemaphoreState.Orange:
                    SetColor(_orange);
                    break;

            }
        }

        private void SetColor(Texture color)
        {
            _meshRenderer.materials[0].EnableKeyword("_EMISSION");
            _meshRenderer.materials[0].SetTexture("_EmissionMap", color);
            // The keyword was just re-enabled, so a light that the coroutine had left dark ends up
            // lit and steady.
            _isFlickeringAllowed = false;
        }

        private void SetColor(Texture color, float flickeringInterval)
        {
            _meshRenderer.materials[0].EnableKeyword("_EMISSION");
            _meshRenderer.materials[0].SetTexture("_EmissionMap", color);
            _flickeringInterval = flickeringInterval;
            _isFlickeringAllowed = true;
        }

        private IEnumerator Flickering()
        {
            while (true)
            {
                if (_isFlickeringAllowed)
                {
                    // Each pass flips the light, so one full blink takes twice the interval: with
                    // orange at 1.5, it is 1.5 s on and 1.5 s off.
                    if (_meshRenderer.materials[0].IsKeywordEnabled("_EMISSION"))
                    {
                        _meshRenderer.materials[0].DisableKeyword("_EMISSION");
                    }
                    else
                    {
                        _meshRenderer.materials[0].EnableKeyword("_EMISSION");
                    }
                }

                // The wait uses the interval in force when it starts. A new state therefore
                // changes the blink rate only after the current wait ends, which can be up to 10 s
                // after leaving a steady state.
                yield return new WaitForSeconds(_flickeringInterval);
            }
        }
    }
}
