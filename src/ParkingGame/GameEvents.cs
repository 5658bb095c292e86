/*
 * Runs the level's dialogs and buttons. A collision shows the pre-crash dialog; a successful
 * parking stores the elapsed time and shows the completion dialog; "StopGame" stops the car and
 * shows try-again unless the game is paused. The button handlers pause and resume, start a
 * rewarded rewind, and load scenes through AdsSystemController behind the loading screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ParkingGame
{
    public class GameEvents : MonoBehaviour
    {
        public Dialogs Dialogs;
        /// <summary>
        /// PauseGame sets this before firing "StopGame", so StopGame here skips the try-again
        /// dialog; ResumeGame clears it.
        /// </summary>
        private bool paused;

        [Space(20)]
        #region buttons
        [SerializeField]
        private GameObject doubleCashButton;
        #endregion

        public void OnEnable()
        {
            EventManager.StartListening("RestartByCollision", ShowPreCrash);
            EventManager.StartListening("SuccessfulParking", ShowCompleted);
            EventManager.StartListening("StopGame", StopGame);
        }

        void OnDisable()
        {
            EventManager.StopListening("RestartByCollision", ShowPreCrash);
            EventManager.StopListening("SuccessfulParking", ShowCompleted);
            EventManager.StopListening("StopGame", StopGame);
        }

        void Start()
        {
            AudioListener.volume = 1;
            // isRewind lives on the shared StaticHelper and blocks parking checks in
            // FinalCheckpoint, so it is cleared at each scene start.
            StaticHelper.instance.isRewind = false;
        }


        public void ShowPreCrash()
        {
            Dialogs.ShowDialog((int)Dialogs.DialogType.PRE_CRASH);
        }

        public void ShowFailed()
        {
            Dialogs.ShowDialogOnClear((int)Dialogs.DialogType.TRY_AGAIN);
        }

        public void ShowCompleted()
        {
            // The time is stored before the dialog opens, so components that read yourTime on
            // enable, such as UI_YourTime, see this run's value.
            StaticHelper.instance.yourTime = GameTimer.instance.GetCurrentTime();
            Dialogs.ShowDialog((int)Dialogs.DialogType.LEVEL_COMPLETED);
        }

        public void StopGame()
        {
            if (!paused)
            {
                EventManager.Trigger("StopCar");
                ShowFailed();
            }
        }

        /// <summary>
        /// Order matters: paused is set first, so the "StopGame" fired next still hides the
        /// steering and pedal controls but does not open try-again over the pause dialog.
        /// </summary>
        public void PauseGame()
        {
            paused = true;
            EventManager.Trigger("StopCar");
            EventManager.Trigger("StopGame");
            Dialogs.ShowDialog((int)Dialogs.DialogType.PAUSE);
        }

        public void ResumeGame()
        {
            // Firing "ResumeGame" unfreezes the car and shows the controls again through their
            // handlers.
            paused = false;
            Dialogs.CloseAllDialogs(true);
            EventManager.Trigger("ResumeGame");
            AudioListener.volume = 1;
        }

        #region BUTTONS

       

        public void ClickClosePrecrash()
        {
            ShowFailed();
        }

        public void ClickRewindTime()
        {
            // The flag is set before the video starts, so FinalCheckpoint stops firing
            // "CheckParking" at once.
            StaticHelper.instance.isRewind = true;
            AdsSystemController.instance.ShowRewardedVideo();
            Dialogs.CloseAllDialogs(true);
        }

        public void ClickRestart()
        {
            LoadingScreen.instance.Show();
            AdsSystemController.instance.LoadScene("Game", true);
        }

        public void ClickGarage()
        {
            LoadingScreen.instance.Show();
            AdsSystemController.instance.LoadScene("Garage", true);
        }

        public void ClickLevels()
        {
            LoadingScreen.instance.Show();
            AdsSystemController.instance.LoadScene("Missions", true);
        }

        public void ClickInvincibleMode()
        {
            Dialogs.ShowDialog((int)Dialogs.DialogType.FREEZE_INVINSIBLE_MODE);
        }

        public void ClickDoubleCash()
        {
            FreeCoinsVideo.instance.ClickWatchVideo(StaticHelper.instance.pointsToDouble);
            doubleCashButton.SetActive(false);
        }

        public void ClickNextLevel()
        {
            // Example: with 10 levels and level 8 selected, 9 < 10, so level 9 is loaded if
            // unlocked and Missions otherwise. With level 9 selected, 10 is not less than 10, so
            // Missions loads.
            if (SaveSystem.GetSelectedLevel() + 1 < StaticHelper.instance.totalLevels)
            {
                if (SaveSystem.IsLevelUnlocked(SaveSystem.GetSelectedLevel() + 1))
                {
                    SaveSystem.SetSelectedLevel(SaveSystem.GetSelectedLevel() + 1);
                    LoadingScreen.instance.Show();
                    AdsSystemController.instance.LoadScene("Game", true);
                }
                else
                {
                    LoadingScreen.instance.Show();
                    AdsSystemController.instance.LoadScene("Missions", true);
                }
            }
            else
            {
                LoadingScreen.instance.Show();
                AdsSystemController.instance.LoadScene("Missions", true);
            }
        }
        #endregion
    }
}
