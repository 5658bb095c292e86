using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

namespace ParkingGame
{
    public class AdsSystemController : MonoBehaviour
    {
        public static AdsSystemController instance { get; private set; }

        /// <summary>
        /// Fired when a rewarded video is watched to its end; each scene sets its own.
        /// </summary>
        [SerializeField]
        private string rewardedVideoEvent;

        private void Awake()
        {
            // Unity compares a destroyed object equal to null, so once an earlier instance is
            // gone, a new one takes over.
            if (instance != null && instance != this)
            {
                Destroy(gameObject);
                return;
            }
            instance = this;
        }

        public void LoadScene(string scene, bool showAd)
        {
            if (showAd)
            {
                // The scene loads straight after this call, without waiting for the ad to end.
                Advertisement.Show("video");
            }

            SceneManager.LoadScene(scene);
        }

        public void ShowRewardedVideo()
        {
            Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = result =>
            {
                // A skipped or failed video triggers nothing.
                if (result == ShowResult.Finished)
                {
                    EventManager.Trigger(rewardedVideoEvent);
                }
            } });
        }
    }
}
