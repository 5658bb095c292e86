/*
 * Works like EventManager, but for handlers that take one T argument. Each closed type, such as
 * EventManager<int>, has its own static table. An event name registered under one T is therefore
 * never reached by Trigger with another T, nor by the non-generic EventManager.
 */
using System;
using System.Collections.Generic;

namespace ParkingGame
{
    public static class EventManager<T>
    {
        //delegate - action only with param
        private static Dictionary<string, Action<T>> _eventTable = new Dictionary<string, Action<T>>();

        public static void StartListening(string eventName, Action<T> handler)
        {
            lock (_eventTable)
            {
                if (!_eventTable.ContainsKey(eventName))
                {
                    _eventTable.Add(eventName, null);
                }
                // A duplicate handler is chained again and runs once per registration.
                _eventTable[eventName] += handler;
            }
        }

        public static void StopListening(string eventName, Action<T> handler)
        {
            lock (_eventTable)
            {
                if (_eventTable.ContainsKey(eventName))
                {
                    _eventTable[eventName] -= handler;
                    if (_eventTable[eventName] == null)
                        _eventTable.Remove(eventName);
                }
            }
        }

        /// <summary>
        /// The same arg goes to every chained handler. An unknown name only produces the log line.
        /// </summary>
        public static void Trigger(string eventName, T arg)
        {
            UnityEngine.Debug.Log(String.Format("Call {0} event.", eventName));
            Action<T> handler;
            if (_eventTable.TryGetValue(eventName, out handler))
            {
                if (handler != null)
                    handler(arg);
            }
        }
    }
}
