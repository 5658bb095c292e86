/*
 * Downloads a full-screen promotional image and shows it in a dialog, gated by a remote switch and
 * a display cap held in RemoteSettings. The first HouseAd to start while StaticHelper.firstRun is
 * set does the download and stores the sprite and the static isReady flag for later ones; others
 * with showAd set show it at once if ready. An exit variant shows the image regardless of switch
 * and cap, and quits the app when it is closed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ParkingGame
{
    public class HouseAd : MonoBehaviour
    {
        [SerializeField]
        private Dialogs Dialogs;

        private string gameName;
        [SerializeField]
        private GameObject image;
        [SerializeField]
        private bool showAd;
        [SerializeField]
        private bool isExitAd;

        public static bool isReady = false;

        void Start()
        {
            if (StaticHelper.firstRun)
            {
                StaticHelper.firstRun = false;
                StartDownload();
            }
            else if (showAd)
            {
                ShowAd(false);
            }
        }

        void StartDownload()
        {
            gameName = Application.identifier;
            string[] splits = gameName.Split('.');
            // Uses the third dot-separated part of the identifier, so "a.b.c" gives "c".
            gameName = splits[2];

            try
            {
                // Hidden until a successful download; a missing image reference is ignored.
                image.SetActive(false);
            }

            catch
            { }

            WWW www = new WWW("http://sylevo.example/ios/images/" + gameName + "_landscape-android.jpg");
            StartCoroutine(WaitForRequest(www));
        }

        IEnumerator WaitForRequest(WWW www)
        {
            yield return www;

            // check for errors
            if (www.error == null)
            {
                isReady = true;
                RemoteSettings.houseAd = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0f), 1f);

                if (showAd)
                {
                    ShowAd(false);
                }
            }
            else
            {
                try
                {
                    image.SetActive(false);
                }

                catch
                { }
            }
            www.Dispose();
        }

        public void Click()
        {
            Application.OpenURL("http://sylevo.example/ios/click.php?id=" + Application.identifier + "&action=housead-android");
            Dialogs.CloseAllDialogs();
        }

        public void ShowAd(bool forceShow = false)
        {
            // forceShow (the exit ad) passes the switch and the cap.
            if (forceShow || RemoteSettings.showHouseAd == 1)
            {
                // The counter counts only shows that happen, since it is incremented inside the
                // isReady check.
                if(forceShow || RemoteSettings.houseAdShowTimesCounter < RemoteSettings.houseAdShowTimesMax)
                {
                    if (isReady)
                    {
                        RemoteSettings.houseAdShowTimesCounter += 1;

                        image.SetActive(true);
                        image.GetComponent<Image>().sprite = RemoteSettings.houseAd;
                        // Listeners are replaced, not added, so repeated shows call Click once per
                        // tap.
                        image.GetComponent<Button>().onClick.RemoveAllListeners();
                        image.GetComponent<Button>().onClick.AddListener(() => { Click(); });

                        // Closes any open dialogs without dropping the backdrop, then shows the ad
                        // dialog alone.
                        Dialogs.ShowDialogOnClear(6);
                    }
                }
            }
        }

        public void ClickExit()
        {
            // On exit with no image ready, the app quits directly through CloseAd.
            if (isExitAd && isReady)
            {
                ShowAd(true);
            }
            else if (isExitAd && !isReady)
            {
                CloseAd();
            }
        }

        public void CloseAd()
        {
            if (isExitAd)
            {
                Application.Quit();
            }
            else
            {
                Dialogs.CloseAllDialogs();
            }
        }
    }
}
