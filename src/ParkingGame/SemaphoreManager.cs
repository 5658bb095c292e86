/*
 * Runs an endless signal cycle over the listed semaphores. Those facing the current direction go
 * green, then flickering green, then orange. All others stay red and then show red-and-orange.
 * After that the direction swaps and the cycle repeats. Each semaphore's GetDirection decides
 * which side it falls on.
 */
using System.Collections;
using UnityEngine;

namespace ParkingGame
{
    public class SemaphoreManager : MonoBehaviour
    {
        [SerializeField] private System.Collections.Generic.List<Semaphore> _semaphores = new System.Collections.Generic.List<Semaphore>();
        [SerializeField] private float _switchingInterval = 15f;
        [SerializeField] private float _redAndOrangeInterval = 1f;
        /// <summary>
        /// Each wait is a difference of two of these fields, so this value is meant to lie between
        /// _redAndOrangeInterval and _switchingInterval.
        /// </summary>
        [SerializeField] private float _greenFlickering = 3;
        [SerializeField] private SemaphoreDirection _direction = SemaphoreDirection.First;

        private void Awake()
        {
            // The manager object must carry a MeshRenderer; this line hides it during play.
            gameObject.GetComponent<MeshRenderer>().enabled = false;
        }

        private void Start()
        {
            StartCoroutine(UpdateSemaphores());
        }

        private IEnumerator UpdateSemaphores()
        {
            while (true)
            {
                foreach (var semaphore in _semaphores)
                {
                    if (semaphore.GetDirection() == _direction)
                    {
                        semaphore.SetState(SemaphoreState.Green);
                    }
                    else
                    {
                        semaphore.SetState(SemaphoreState.Red);
                    }
                }
                // With the defaults 15, 1 and 3, green lasts 12 s, flickering green 2 s, and
                // orange or red-and-orange 1 s, so one phase lasts 15 s.
                yield return new WaitForSeconds(_switchingInterval - _greenFlickering);
                foreach (var semaphore in _semaphores)
                {
                    if (semaphore.GetDirection() == _direction)
                    {
                        semaphore.SetState(SemaphoreState.GreenFlickering);
                    }
                }
                yield return new WaitForSeconds(_greenFlickering - _redAndOrangeInterval);
                foreach (var semaphore in _semaphores)
                {
                    // Waiting sides show red-and-orange. The side about to stop shows plain orange
                    // and stops flickering.
                    if (semaphore.GetDirection() != _direction)
                    {
                        semaphore.SetState(SemaphoreState.RedAndOrange);
                    }
                    else
                    {
                        semaphore.SetState(SemaphoreState.Orange);
                    }
                }
                yield return new WaitForSeconds(_redAndOrangeInterval);
                // Only First and Second swap; any other direction value would stay as it is.
                if (_direction == SemaphoreDirection.First)
                {
                    _direction = SemaphoreDirection.Second;
                }
                else if (_direction == SemaphoreDirection.Second)
                {
                    _direction = SemaphoreDirection.First;
                }
            }
        }
    }
}
