/*
 * Sizes the final parking box to the car's ParkingSize and, each frame, fires "CheckParking" once
 * when both the front and rear zones report true and no rewind is active. Leaving either zone
 * resets _eventIsCalled, so the next full entry fires the check again.
 */
using UnityEngine;
using InitScriptName;

namespace ParkingGame
{
    public class FinalCheckpoint : MonoBehaviour
    {
        [SerializeField]
        private ParkingZone _frontZone;
        [SerializeField]
        private ParkingZone _rearZone;

        private bool _eventIsCalled = false;

        void Start()
        {
            transform.localScale = VehicleSelection.instance.GetCarManager().ParkingSize;
        }

        void Update()
        {
            if (_frontZone.GetState() && _rearZone.GetState())
            {
                // During a rewind the flag is not set, so the check fires on the first frame after
                // the rewind ends if the car is still inside both zones.
                if (!StaticHelper.instance.isRewind && !_eventIsCalled)
                {
                    _eventIsCalled = true;
                    EventManager.Trigger("CheckParking");
                }
            }
            else
            {
                _eventIsCalled = false;
            }
        }
    }
}
