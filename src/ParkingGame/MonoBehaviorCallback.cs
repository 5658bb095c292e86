using System;
using UnityEngine;

namespace ParkingGame
{
    /// <summary>
    /// Runs a callback at Start. Placed after the object's splineMove, so its tween exists by then.
    /// </summary>
    public class MonoBehaviorCallback : MonoBehaviour
    {
        private Action _startCallback;

        public void SetStartCallback(Action callback)
        {
            _startCallback = callback;
        }

        private void Start()
        {
            if (_startCallback != null)
            {
                _startCallback();
            }
        }
    }
}
