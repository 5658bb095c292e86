/*
 * Runs a level's stopwatch, displays elapsed minutes, seconds and hundredths in its Text, and
 * rates the run with stars against a target time. Events drive it: "CarMoved" resumes it,
 * collision restarts, successful parking and "StopGame" stop it, and "LevelSetup" loads the target
 * from StaticHelper and enables rating. Elapsed time is DateTime.Now minus a start time back-dated
 * by an earlier span, so stopping and resuming continue the count. Only one instance is kept.
 */
using System;
using System.Timers;
using UnityEngine;
using UnityEngine.UI;

namespace ParkingGame
{
    public sealed class GameTimer : MonoBehaviour
    {
        public static GameTimer instance { get; private set; }

        private Timer _timer = new Timer(1000);
        private Text _timerText;
        private DateTime _startTime;
        private TimeSpan _pomak = TimeSpan.Zero;
        private bool _isTimerEnabled;
        private TimeSpan _stopTime = TimeSpan.Zero;
        private TimeSpan _lastTime;

        private TimeSpan targetTime;

        private bool doCompare = false;
        private int compareStatus;

        [SerializeField]
        private Text stars;

        private bool extraTime;

        private void OnEnable()
        {
            EventManager.StartListening("CarMoved", ResumeTimer);
            EventManager.StartListening("RestartByCollision", StopTimer);
            EventManager.StartListening("SuccessfulParking", StopTimer);
            EventManager.StartListening("StopGame", StopTimer);

            EventManager.StartListening("LevelSetup", SetTargetTimes);
        }

        private void OnDisable()
        {
            EventManager.StopListening("CarMoved", ResumeTimer);
            EventManager.StopListening("RestartByCollision", StopTimer);
            EventManager.StopListening("SuccessfulParking", StopTimer);
            EventManager.StopListening("StopGame", StopTimer);

            EventManager.StopListening("LevelSetup", SetTargetTimes);
        }

        private void Awake()
        {
            if (instance != null && instance != this)
            {
                Destroy(gameObject);
                return;
            }

            instance = this;
            _timerText = GetComponent<Text>();
            extraTime = false;
        }

        private void Update()
        {
            if (_isTimerEnabled)
            {
                var time = DateTime.Now - _startTime;
                // Format example: 75.43 s elapsed shows "01:15:43".
                _timerText.text = string.Format("{0:00}:{1:00}:{2:00}", time.Minutes, time.Seconds, time.Milliseconds / 10);
                _stopTime = time;

                if (doCompare)
                {
                    compareStatus = TimeSpan.Compare(time, targetTime);

                    // Stars from elapsed time against the target, for a 30 s target: 25 s gives 3,
                    // 50 s (20 s over, within the target) gives 2, 80 s (50 s over, under twice
                    // the target) gives 1, and 100 s (70 s over) triggers "StopGame".
                    if(compareStatus == -1 || compareStatus == 0)
                    {
                        stars.text = "3";
                        StaticHelper.instance.starsAwarded = 3;
                    }
                    else
                    {
                        var t = time - targetTime;

                        if (t.TotalSeconds <= targetTime.TotalSeconds)
                        {
                            stars.text = "2";
                            StaticHelper.instance.starsAwarded = 2;
                        }
                        else if(t.TotalSeconds > targetTime.TotalSeconds && t.TotalSeconds < targetTime.TotalSeconds * 2f)
                        {
                            stars.text = "1";
                            StaticHelper.instance.starsAwarded = 1;
                        }
                        else if(t.TotalSeconds > targetTime.TotalSeconds * 2f)
                        {
                            if (extraTime)
                            {
                                // With extraTime set the allowance doubles: the game stops only
                                // when more than four times the target over, past 150 s elapsed
                                // for a 30 s target.
                                if (t.TotalSeconds > targetTime.TotalSeconds * 2f * 2)
                                {
                                    EventManager.Trigger("StopGame");
                                }
                            }
                            else
                            {
                                // This instance listens for "StopGame" with StopTimer, so
                                // triggering it also halts this rating loop.
                                EventManager.Trigger("StopGame");
                            }
                        }
                    }
                }
            }
        }

        public void SetTargetTimes()
        {
            targetTime = StaticHelper.instance.targetTime;
            doCompare = true;
        }

        public void UpdateTimer(TimeSpan timer)
        {
            _timerText.text = string.Format("{0:00}:{1:00}:{2:00}", timer.Minutes, timer.Seconds, timer.Milliseconds / 10);
            _lastTime = timer;
        }

        public TimeSpan GetCurrentTime()
        {
            return DateTime.Now - _startTime;
        }

        public void StartTimer()
        {
            _startTime = DateTime.Now;
            // Back-dates the start by the span saved at the last stop, so the count continues from
            // it rather than from zero.
            _startTime = _startTime.AddMilliseconds(-_pomak.TotalMilliseconds);
            _isTimerEnabled = true;
        }

        public void StopTimer()
        {
            _isTimerEnabled = false;
            // Saves the span last passed to UpdateTimer, not the live elapsed time kept in
            // _stopTime.
            _pomak = _lastTime;
        }

        public void ResumeTimer()
        {            
            _startTime = DateTime.Now;
            // A normal resume continues from the last displayed elapsed time; after a rewind it
            // continues from the span saved at the stop and clears the rewind flag.
            if (!StaticHelper.instance.isRewind)
            {
                _startTime = _startTime.AddMilliseconds(-_stopTime.TotalMilliseconds);
            }
            else
            {
                StaticHelper.instance.isRewind = false;
                _startTime = _startTime.AddMilliseconds(-_pomak.TotalMilliseconds);
            }
            _isTimerEnabled = true;
        }
    }
}
