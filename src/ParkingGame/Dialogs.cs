/*
 * Manages a stack of modal dialog panels shown over a shared backdrop holder whose Image fades in
 * and out. ShowDialog pushes a panel and fades the backdrop in when the stack was empty;
 * CloseLastDialog pops the top one, and the backdrop fades out and deactivates only once nothing
 * is left. dialogsShowing counts pushes and dialogsList holds the active panels in push order, so
 * the top is the last entry. Escape pops the top dialog, and each pop resets Time.timeScale to 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ParkingGame
{
    public class Dialogs : MonoBehaviour
    {
        /// <summary>
        /// The game scene's dialogs, as indexes into its dialogs array.
        /// </summary>
        public enum DialogType
        {
            PRE_CRASH,
            TRY_AGAIN,
            LEVEL_COMPLETED,
            PAUSE,
            FREEZE_INVINSIBLE_MODE
        }

        public GameObject dialogsHolder;

        [Header("Dialogs")]
        [SerializeField] private GameObject[] dialogs;
        /// <summary>
        /// Counts open dialogs; the top panel sits at dialogsList[dialogsShowing - 1].
        /// </summary>
        private int dialogsShowing = 0;
        private List<GameObject> dialogsList = new List<GameObject>();

        [Header("Fade Effects")]
        public bool enableFadeEffects = true;
        public float fadeDuration = 0.3f;
        private Image dialogsHolderImage;
        private Color originalColor;
        private Color transparentColor;
        private bool canFadeIn;
        private bool canFadeOut;
        private float timePassed;

        [Header("Escape Key Hides Dialog")]
        public bool escapeClosesDialogs = true;


        void Start()
        {
            // All panels start hidden, so every dialogs slot must be assigned; the backdrop's
            // scene colour becomes the faded-in colour, and a zero-alpha copy is the faded-out
            // one.
            foreach(GameObject obj in dialogs)
            {
                obj.SetActive(false);
            }
            dialogsHolderImage = dialogsHolder.GetComponent<Image>();
            originalColor = dialogsHolderImage.color;
            transparentColor = new Color(originalColor.r, originalColor.g, originalColor.b, 0.0f);
            dialogsHolder.SetActive(false);
        }

        void Update()
        {
            if (escapeClosesDialogs && dialogsShowing > 0 && Input.GetKeyDown(KeyCode.Escape))
            {
                CloseLastDialog();
            }

            if (enableFadeEffects)
            {
                if (canFadeIn)
                {
                    // The fade advances 0.01 per frame, not per second, so with fadeDuration 0.3
                    // it takes about 30 frames whatever the frame rate.
                    timePassed += 0.01f;
                    if (timePassed <= fadeDuration)
                    {
                        dialogsHolderImage.color = Color.Lerp(transparentColor, originalColor, (timePassed / fadeDuration));
                    }
                    else
                    {
                        canFadeIn = false;
                        timePassed = 0;
                    }
                }

                if (canFadeOut)
                {
                    timePassed += 0.01f;
                    if (timePassed <= fadeDuration)
                    {
                        dialogsHolderImage.color = Color.Lerp(originalColor, transparentColor, (timePassed / fadeDuration));
                    }
                    else
                    {
                        // The backdrop is deactivated only after the fade-out finishes, so it
                        // stays visible while fading.
                        CloseDialogHolderAndDeactivate();
                        canFadeOut = false;
                        timePassed = 0;
                    }
                }
            }
        }

        private void ShowDialogsHolder()
        {
            // Fade-in starts only when the holder is inactive or fading out, so stacking a second
            // dialog does not fade again, and one opened during the fade-out stays shown.
            if (!dialogsHolder.activeInHierarchy || canFadeOut)
            {
                dialogsHolderImage.color = transparentColor;
                canFadeOut = false;
                timePassed = 0;
                canFadeIn = true;
                dialogsHolder.SetActive(true);
            }
        }

        private void CloseDialogsHolder()
        {
            // Only starts the fade-out; Update deactivates the holder when it ends.
            canFadeOut = true;
        }

        private void CloseDialogHolderAndDeactivate()
        {
            dialogsHolder.SetActive(false);
        }

        public void CloseLastDialog()
        {
            if (dialogsShowing > 0)
            {
                // Pops the newest panel; with nothing open, the call just starts the fade-out
                // again.
                dialogsList[dialogsShowing - 1].SetActive(false);
                dialogsList.RemoveAt(dialogsShowing - 1);
                --dialogsShowing;
            }

            if (dialogsShowing <= 0)
            {
                dialogsShowing = 0;
                CloseDialogsHolder();
            }

            // Resets the time scale on every call, even when nothing was open.
            Time.timeScale = 1;
        }

        public void CloseLastDialogsDouble()
        {
            CloseLastDialog();
            CloseLastDialog();
        }

        public void CloseAllDialogs(bool closeHolder = true)
        {
            // Hides every listed panel; the counter is zeroed afterwards anyway. With closeHolder
            // false the backdrop stays up, which ShowDialogOnClear uses to swap dialogs without a
            // new fade.
            foreach (GameObject tempObject in dialogsList)
            {
                tempObject.SetActive(false);
                --dialogsShowing;
            }

            if (closeHolder)
            {
                CloseDialogsHolder();
            }

            dialogsList.Clear();
            dialogsShowing = 0;
        }

        public void ShowDialog(int dialogNumber)
        {
            // Only the first dialog on an empty stack brings up the backdrop.
            if (dialogsShowing == 0)
            {
                ShowDialogsHolder();
            }

            ++dialogsShowing;

            if (dialogs[dialogNumber] != null)
            {
                dialogsList.Add(dialogs[dialogNumber]);
                dialogs[dialogNumber].SetActive(true);
            }
        }

        public void ShowDialogOnClear(int dialogNumber)
        {
            // Clears the stack but keeps the backdrop, then opens this one panel; if the backdrop
            // was hidden or fading out, it fades in as in ShowDialog.
            CloseAllDialogs(false);

            ShowDialogsHolder();

            dialogsList.Add(dialogs[dialogNumber]);
            dialogs[dialogNumber].SetActive(true);
            ++dialogsShowing;
        }

        public bool IsShowing()
        {
            if (dialogsShowing > 0)
            {
                return true;
            }
            return false;
        }

        public bool IsDialogShowing(int dialog)
        {
            // An out-of-range index or a missing panel counts as not showing.
            try
            {
                if (dialogs[dialog].activeInHierarchy)
                    return true;
            }
            catch
            {
            }
            return false;
        }
    }
}
