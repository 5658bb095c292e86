/*
 * On the first launch only, unlocks levels 0 to 4 and the first vehicle, picks the default
 * steering, then records that the first run is done.
 */
using UnityEngine;
using ParkingGame;

public class FirstStart : MonoBehaviour
{
    void Start()
    {
        if (SaveSystem.IsFirstRun())
        {
            for(int i = 0; i < 5; i++)
            {
                SaveSystem.SetLevelUnlocked(i);
            }

            SaveSystem.UnlockVehicle((int)Vehicle.Car1);
            SaveSystem.SetSteering((int)SteeringType.Default);

            SaveSystem.SetFirstRun();
        }
    }
}
