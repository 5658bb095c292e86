using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ParkingGame
{
    /// <summary>
    /// Records the player car's position, rotation and the timer's time while it drives. On
    /// StartRewind it plays them back to where the car stood _rewindSeconds before the crash, keeps
    /// that time on the timer and fires StopRewind.
    /// </summary>
    public class TimeRewind : MonoBehaviour
    {
        private struct Moment
        {
            public Vector3 position;
            public Quaternion rotation;
            public TimeSpan time;
        }

        [SerializeField]
        private float _rewindSeconds = 3f;

        private readonly List<Moment> _moments = new List<Moment>();
        private bool _isRecording;

        private void OnEnable()
        {
            EventManager.StartListening("CarMoved", StartRecording);
            EventManager.StartListening("RestartByCollision", StopRecording);
            EventManager.StartListening("StopGame", StopRecording);
            EventManager.StartListening("StartRewind", Rewind);
        }

        private void OnDisable()
        {
            EventManager.StopListening("CarMoved", StartRecording);
            EventManager.StopListening("RestartByCollision", StopRecording);
            EventManager.StopListening("StopGame", StopRecording);
            EventManager.StopListening("StartRewind", Rewind);
        }

        private void Update()
        {
            if (_isRecording)
            {
                _moments.Add(new Moment { position = transform.position, rotation = transform.rotation, time = GameTimer.instance.GetCurrentTime() });
            }
        }

        public void StartRecording()
        {
            _isRecording = true;
        }

        public void StopRecording()
        {
            _isRecording = false;
        }

        public void Rewind()
        {
            StartCoroutine(PlayBack());
        }

        /// <summary>
        /// One recorded moment a frame, newest first. StopTimer keeps the last time passed to
        /// UpdateTimer, so the next gas press resumes from the rewound time.
        /// </summary>
        private IEnumerator PlayBack()
        {
            int i = _moments.Count - 1;

            if (i >= 0)
            {
                TimeSpan stopAt = _moments[i].time - TimeSpan.FromSeconds(_rewindSeconds);

                for (; i > 0 && _moments[i].time > stopAt; i--)
                {
                    Apply(_moments[i]);
                    yield return null;
                }

                Apply(_moments[i]);
                _moments.RemoveRange(i + 1, _moments.Count - i - 1);
            }

            GameTimer.instance.StopTimer();
            EventManager.Trigger("StopRewind");
        }

        private void Apply(Moment moment)
        {
            transform.position = moment.position;
            transform.rotation = moment.rotation;
            GameTimer.instance.UpdateTimer(moment.time);
        }
    }
}
