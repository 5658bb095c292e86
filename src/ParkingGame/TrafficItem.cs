/*
 * Pauses and resumes the vehicle's spline movement in response to named game events. The
 * subscriptions in OnEnable and OnDisable use the same event names and handlers, so each
 * subscription is removed again.
 */
using UnityEngine;

namespace ParkingGame
{
    public class TrafficItem : MonoBehaviour
    {
        private SWS.splineMove _splineMove;

        private void Awake()
        {
            _splineMove = GetComponent<SWS.splineMove>();
        }

        private void OnEnable()
        {
            // Both a rewind and a resume restart movement; a collision restart and a game stop
            // freeze it.
            EventManager.StartListening("RestartByCollision", StopTraffic);
            EventManager.StartListening("StartRewind", StartTraffic);
            EventManager.StartListening("StopGame", StopTraffic);
            EventManager.StartListening("ResumeGame", StartTraffic);
        }

        private void OnDisable()
        {
            EventManager.StopListening("RestartByCollision", StopTraffic);
            EventManager.StopListening("StartRewind", StartTraffic);
            EventManager.StopListening("StopGame", StopTraffic);
            EventManager.StopListening("ResumeGame", StartTraffic);
        }

        public void StopTraffic()
        {
            _splineMove.Pause(0f);
        }

        public void StartTraffic ()
        {
            _splineMove.Resume();
        }
    }
}
