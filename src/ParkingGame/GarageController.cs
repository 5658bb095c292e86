/*
 * Drives the garage screen: for the vehicle in view it shows either a play button or an unlock
 * button with the price, plus the count of videos still needed to unlock it. Play saves the
 * selection and loads the Missions scene; unlock opens a confirm or a not-enough-points dialog,
 * and DoUnlockVehicleClick or the video path hands off to UnlockVehicle, which fires "RefreshUI"
 * back here. vehiclePrices and vehiclePricesVideo are indexed by CameraVehicles.currentView and
 * need one entry per vehicle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace ParkingGame
{
    public class GarageController : MonoBehaviour {

        [Header("Script References")]
        public CameraVehicles CameraVehicles;
        public Dialogs Dialogs;
        public UnlockVehicle UnlockVehicle;
        [Header("GUI Objects")]
        public GameObject playButton;
        public GameObject unlockButton;
        public Text priceOwnedTextBox;
        public Text viewAdsBeforeUnlock;
        public GameObject unlockVideoVehicleBox;
        [Header("Vehicle Prices")]
        public int[] vehiclePrices;
        [Header("Vehicle Prices in Video Views")]
        public int[] vehiclePricesVideo;

        private int currentButton;


        public void OnEnable()
        {
            EventManager.StartListening("RefreshUI", RefreshUI);
            EventManager.StartListening("UnlockVehicleVideo", UnlockVehicleVideo);
        }

        void OnDisable()
        {
            EventManager.StopListening("RefreshUI", RefreshUI);
            EventManager.StopListening("UnlockVehicleVideo", UnlockVehicleVideo);
        }

        void Start()
        {
            AudioListener.volume = 1;
            // Listeners are added in code; both buttons stay hidden until RefreshUI picks one.
            playButton.GetComponent<Button>().onClick.AddListener(() => { PlayClick(); });
            unlockButton.GetComponent<Button>().onClick.AddListener(() => { UnlockClick(); });
            playButton.SetActive(false);
            unlockButton.SetActive(false);

            RefreshUI();
        }

        public void RefreshUI()
        {
            // The camera view number is used directly as the vehicle index, so camera markers must
            // be ordered like vehicle indexes.
            if (SaveSystem.IsVehicleUnlocked(CameraVehicles.currentView))
            {
                ShowPlayButton();
            }
            else
            {
                ShowUnlockButton();
            }
            // A stored value of -1 is replaced with this vehicle's configured video count before
            // the label is built.
            if (SaveSystem.GetUnlockVehicleVideo(CameraVehicles.currentView) == -1)
            {
                SaveSystem.SetUnlockVehicleVideo(CameraVehicles.currentView, vehiclePricesVideo[CameraVehicles.currentView]);
            }
            viewAdsBeforeUnlock.text = "WATCH  " + SaveSystem.GetUnlockVehicleVideo(CameraVehicles.currentView) + "  MORE";

            if (SaveSystem.IsVehicleUnlocked(CameraVehicles.currentView))
            {
                unlockVideoVehicleBox.SetActive(false);
            }
            else
            {
                unlockVideoVehicleBox.SetActive(true);
            }
        }


        void ShowPlayButton()
        {
            currentButton = 1;
            playButton.SetActive(true);
            unlockButton.SetActive(false);

            priceOwnedTextBox.text = "OWNED";
        }

        void ShowUnlockButton()
        {
            currentButton = -1;
            playButton.SetActive(false);
            unlockButton.SetActive(true);

            priceOwnedTextBox.text = string.Empty + vehiclePrices[CameraVehicles.currentView];
        }


        public void PlayClick()
        {
            SaveSystem.SetSelectedVehicle(CameraVehicles.currentView);
            LoadingScreen.instance.Show();
            SceneManager.LoadScene("Missions");
        }

        public void UnlockClick()
        {
            StaticHelper.instance.currentPrice = vehiclePrices[CameraVehicles.currentView];

            // Points exactly equal to the price are enough: 500 points buys a vehicle priced 500.
            if (SaveSystem.GetCurrentPoints() >= vehiclePrices[CameraVehicles.currentView])
            {
                Dialogs.ShowDialog((int)DialogType.UnlockVehicle);
            }
            else
            {
                Dialogs.ShowDialog((int)DialogType.NotEnoughPoints);
            }
        }

        public void UnlockVehicleVideo()
        {
            // Passes -1 for this vehicle and then reads the stored count back; only when it reads
            // 0 is the vehicle unlocked and the dialogs closed, otherwise just the label is
            // refreshed.
            SaveSystem.SetUnlockVehicleVideo(CameraVehicles.currentView, -1);
            if (SaveSystem.GetUnlockVehicleVideo(CameraVehicles.currentView) == 0)
            {
                // The videos pay for the vehicle, so no points are deducted.
                UnlockVehicle.Unlock_Vehicle(CameraVehicles.currentView, 0);
                Dialogs.CloseAllDialogs();
                RefreshUI();
            }
            else
            {
                RefreshUI();
            }
        }

        public void DoUnlockVehicleClick()
        {
            // Charges the listed price; UnlockVehicle then unlocks the vehicle and its five levels
            // and fires the refresh events.
            UnlockVehicle.Unlock_Vehicle(CameraVehicles.currentView, vehiclePrices[CameraVehicles.currentView]);
            Dialogs.CloseAllDialogs();
        }
    }
}
