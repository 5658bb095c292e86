/*
 * Keeps a global table from event name to Action. StartListening creates the entry on first use
 * and chains handlers into one multicast delegate. StopListening unchains a handler and drops the
 * entry when none remain. Trigger logs the name and calls the chained handlers in subscription
 * order, and does nothing else for unknown names.
 */
using System;
using System.Collections.Generic;

namespace ParkingGame
{
    public static class EventManager
    {
        private static Dictionary<string, Action> _eventTable = new Dictionary<string, Action>();

        public static void StartListening(string eventName, Action handler)
        {
            // Adding and removing lock the table, but Trigger reads it without the lock.
            lock (_eventTable)
            {
                if (!_eventTable.ContainsKey(eventName))
                    _eventTable.Add(eventName, null);

                // Adding the same handler twice chains it twice, so it runs twice per Trigger and
                // needs two StopListening calls.
                _eventTable[eventName] += handler;
            }
        }

        public static void StopListening(string eventName, Action handler)
        {
            lock (_eventTable)
            {
                if (_eventTable.ContainsKey(eventName))
                {
                    // Removing a handler that is not chained leaves the delegate unchanged.
                    _eventTable[eventName] -= handler;

                    if (_eventTable[eventName] == null)
                        _eventTable.Remove(eventName);

                }
            }
        }

        public static void Trigger(string eventName)
        {
            UnityEngine.Debug.Log(String.Format("Call {0} event.", eventName));
            Action handler;

            // Delegates are immutable, so handlers that subscribe or unsubscribe during this call
            // do not change this invocation. An exception in one handler stops the ones after it.
            if (_eventTable.TryGetValue(eventName, out handler))
            {
                if (handler != null)
                    handler();
            }
        }
    }
}
