/*
 * Fires "CarMoved" on the first pointer press on this UI object, then ignores later presses until
 * the object is enabled again or ResetMovedCar is called.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace ParkingGame
{
    public class CarMoved : MonoBehaviour, IPointerDownHandler
    {
        private bool moved;

        private void OnEnable()
        {
            ResetMovedCar();
        }

        public void OnPointerDown(PointerEventData data)
        {
            if (!moved)
            {
                moved = true;
                EventManager.Trigger("CarMoved");
            }
        }

        public void ResetMovedCar()
        {
            moved = false;
        }
    }
}
