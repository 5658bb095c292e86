/*
 * Forwards Call to EventManager.Trigger with MethodName, only while the Button on this GameObject
 * is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ParkingGame {
    public sealed class EventSample : MonoBehaviour {
        Button _button;
        public string MethodName = string.Empty;

        void Awake() {
            // Call needs this lookup to find a Button.
            _button = GetComponent<Button>();
        }

        public void Call() {
            if (_button.enabled)
                EventManager.Trigger(MethodName);
        }
    }
}
