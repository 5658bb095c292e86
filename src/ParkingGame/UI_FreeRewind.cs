using UnityEngine;
using UnityEngine.UI;

namespace ParkingGame
{
    public class UI_FreeRewind : MonoBehaviour
    {
        /// <summary>
        /// show rewind button with free label only if rewind video is avaliable
        /// </summary>
        void Start()
        {
            Check();
        }

        void Check()
        {
            // Checked only once, at Start. The button stays hidden even if a video becomes ready
            // later.
            if (!FreeCoinsVideo.instance.IsVideoReady())
            {
                gameObject.SetActive(false);
            }
        }
    }
}
