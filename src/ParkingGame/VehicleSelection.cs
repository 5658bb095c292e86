/*
 * Places the player's vehicle at a level's start point: it derives the vehicle from the selected
 * level, activates that vehicle object, points the follow camera at it, applies the saved steering
 * mode to RCC_Settings and fires "PlayerCarSpawned". The vehicles array must be ordered by vehicle
 * index, five levels per vehicle. Only one instance is kept, reachable through instance.
 */
using UnityEngine;

namespace ParkingGame
{
    public class VehicleSelection : MonoBehaviour
    {
        public static VehicleSelection instance { get; private set; }

        [Header("Vehicles")]
        public GameObject[] vehicles;
        [Header("Camera")]
        public SmoothFollowCamera mainCamera;

        private void Awake()
        {
            if (instance != null && instance != this)
            {
                Destroy(gameObject);
                return;
            }
            instance = this;
        }

        public void SetVehicle(Transform start)
        {
            // Each vehicle owns five consecutive levels, so level 12 selects vehicle 2 and
            // overwrites any other saved selection.
            int vehicle = SaveSystem.GetSelectedLevel() / 5;

            if (vehicle != SaveSystem.GetSelectedVehicle())
            {
                SaveSystem.SetSelectedVehicle(vehicle);
            }

            vehicles[SaveSystem.GetSelectedVehicle()].SetActive(true);
            vehicles[SaveSystem.GetSelectedVehicle()].transform.position = start.position;
            vehicles[SaveSystem.GetSelectedVehicle()].transform.rotation = start.rotation;
            // Each vehicle object must carry a SmoothFollowCameraConfig giving its camera
            // distance.
            mainCamera.defaultDistance = vehicles[SaveSystem.GetSelectedVehicle()].GetComponent<SmoothFollowCameraConfig>().distance;
            mainCamera.target = vehicles[SaveSystem.GetSelectedVehicle()].transform;

            // Steering codes: 1 is accelerometer, 0 is default, any other value is steering wheel.
            if (SaveSystem.GetSteering() == 1) // Accelerometer
            {
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                RCC_Settings.Instance.useAccelerometerForSteering = true;
            }
            else if (SaveSystem.GetSteering() == (int)SteeringType.Default)
            {
                RCC_Settings.Instance.useAccelerometerForSteering = false;
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
            }
            else // Steering Wheel
            {
                RCC_Settings.Instance.useAccelerometerForSteering = false;
                RCC_Settings.Instance.useSteeringWheelForSteering = true;
            }

            EventManager.Trigger("PlayerCarSpawned");
        }

        /// <summary>
        /// Returns whichever vehicle the saved selection names, which matches the spawned one after
        /// SetVehicle.
        /// </summary>
        public GameObject GetActiveVehicle()
        {
            return vehicles[SaveSystem.GetSelectedVehicle()];
        }

        public CarManager GetCarManager()
        {
            return GetActiveVehicle().GetComponent<CarManager>();
        }
    }
}
