using UnityEngine;
using UnityEngine.Advertisements;

namespace ParkingGame
{
    public class FreeCoinsVideo : MonoBehaviour
    {
        public static FreeCoinsVideo instance { get; private set; }

        private void Awake()
        {
            if (instance != null && instance != this)
            {
                Destroy(gameObject);
                return;
            }
            instance = this;
        }

        public bool IsVideoReady()
        {
            return Advertisement.IsReady("rewardedVideo");
        }

        /// <summary>
        /// The points are added, and the coins display refreshed, only for a video watched to its end.
        /// </summary>
        public void ClickWatchVideo(int points)
        {
            Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = result =>
            {
                if (result == ShowResult.Finished)
                {
                    SaveSystem.AddPoints(points, true);
                }
            } });
        }
    }
}
