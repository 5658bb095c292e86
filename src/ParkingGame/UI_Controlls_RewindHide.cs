/*
 * Deactivates the gas and brake objects on "StopGame", "RestartByCollision" and
 * "SuccessfulParking", and reactivates them on "ResumeGame" and "StopRewind". Every subscription
 * is removed again in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ParkingGame
{
    public class UI_Controlls_RewindHide : MonoBehaviour
    {
        [SerializeField]
        private GameObject gas;

        [SerializeField]
        private GameObject brake;

        public void OnEnable()
        {
            EventManager.StartListening("StopGame", Hide);
            EventManager.StartListening("RestartByCollision", Hide);
            EventManager.StartListening("SuccessfulParking", Hide);
            EventManager.StartListening("ResumeGame", Show);
            EventManager.StartListening("StopRewind", Show);
        }
        private void OnDisable()
        {
            EventManager.StopListening("StopGame", Hide);
            EventManager.StopListening("RestartByCollision", Hide);
            EventManager.StopListening("SuccessfulParking", Hide);
            EventManager.StopListening("ResumeGame", Show);
            EventManager.StopListening("StopRewind", Show);
        }

        /// <summary>
        /// Unlike SteeringFix, the pedals are switched off with SetActive, so they stop receiving
        /// input, not just drawing.
        /// </summary>
        public void Hide()
        {
            gas.SetActive(false);
            brake.SetActive(false);
        }

        public void Show()
        {
            gas.SetActive(true);
            brake.SetActive(true);
        }
    }
} 
