using UnityEngine;
using ParkingGame;

namespace InitScriptName
{
    /// <summary>
    /// Occupied while the car's part named after this zone's type (FrontCarZone or RearCarZone) is
    /// inside its trigger.
    /// </summary>
    public class ParkingZone : MonoBehaviour
    {
        [SerializeField]
        private ParkingZoneType _zoneType;

        private bool _state;

        private void OnTriggerEnter(Collider other)
        {
            if (other.name == _zoneType.ToString())
            {
                _state = true;
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.name == _zoneType.ToString())
            {
                _state = false;
            }
        }

        public bool GetState()
        {
            return _state;
        }
    }
}
