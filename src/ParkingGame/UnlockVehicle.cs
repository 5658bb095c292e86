/*
 * Spends points on a vehicle, unlocks it and its block of five levels, then asks the coin display
 * and garage UI to refresh.
 */
using UnityEngine;

namespace ParkingGame
{
    public class UnlockVehicle : MonoBehaviour
    {
        private int i;
        private int end;
        private int start;

        public void Unlock_Vehicle(int vehicle, int price)
        {
            SaveSystem.AddPoints(-price, false);
            SaveSystem.UnlockVehicle(vehicle);

            // Vehicle 2 unlocks levels 14 down to 10.
            end = (vehicle + 1) * 5;
            i = end - 1;

            while (i >= end - 5)
            {
                SaveSystem.SetLevelUnlocked(i);
                --i;
            }

            EventManager.Trigger("RefreshCoins");
            EventManager.Trigger("RefreshUI");

        }
    }
}
