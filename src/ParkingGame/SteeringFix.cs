/*
 * Makes the steering image invisible by setting its color to white with alpha 0 on "StopGame",
 * "RestartByCollision" and "SuccessfulParking", and to opaque white on "ResumeGame" and
 * "StopRewind". The object stays active, and any tint is replaced with white.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ParkingGame
{
    public class SteeringFix : MonoBehaviour
    {

        [SerializeField]
        private Dialogs Dialogs;
        private bool hidden;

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

        public void Hide()
        {
            gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }

        public void Show()
        {
            gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }

    }
} 
