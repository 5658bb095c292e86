/*
 * Sets up its level when "LevelsInitialized" fires. It hides the renderer of the child
 * "StartPosition", places the follow camera and the vehicle there, publishes the target time and
 * point value to StaticHelper, and fires "LevelSetup". Only active level objects get OnEnable, so
 * inactive levels are not subscribed.
 */
using System;
using UnityEngine;

namespace ParkingGame
{
    public class LevelController : MonoBehaviour
    {
        [Header("Max Points For This Level Completion")]
        public int points;

        [Header("Target Time For This Level Completion")]
        public string time;

        public void OnEnable()
        {
            EventManager.StartListening("LevelsInitialized", SetupLevel);
        }

        private void OnDisable()
        {
            EventManager.StopListening("LevelsInitialized", SetupLevel);
        }

        public void SetupLevel()
        {
            Transform spawnPoint = transform.Find("StartPosition");
            spawnPoint.GetComponent<Renderer>().enabled = false;
            SmoothFollowCamera.instance.SetPosition(spawnPoint.position, spawnPoint.rotation);
            VehicleSelection.instance.SetVehicle(spawnPoint);
            // Uses TimeSpan.Parse, so "00:01:30" becomes 90 seconds; a malformed string throws
            // FormatException and "LevelSetup" is not fired.
            StaticHelper.instance.targetTime = TimeSpan.Parse(time);
            StaticHelper.instance.levelPoints = points;
            EventManager.Trigger("LevelSetup");
        }
    }
}
