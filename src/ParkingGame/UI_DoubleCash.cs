/*
 * Keeps one instance and shows the double-cash button only when the current level's saved points
 * differ from its maximum and a reward video is ready. A second instance destroys its own
 * GameObject in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ParkingGame
{
    public class UI_DoubleCash : MonoBehaviour
    {
        public GameObject doubleCashButton;

        #region Singleton

        public static UI_DoubleCash instance { get; private set; }

        private void Awake()
        {
            if (instance != null && instance != this)
            {
                Destroy(gameObject);
                return;
            }
            instance = this;
        }

        #endregion

        public void Refresh()
        {
            // UI_LevelPoints calls this before saving the new points, so the comparison uses the
            // previous best; for example, a maximum of 100 with 100 saved hides the button.
            if(SaveSystem.GetLevelPointsWon(StaticHelper.instance.currentLevel) == StaticHelper.instance.levelPoints)
            {
                doubleCashButton.SetActive(false);
            }else
            {
                if (FreeCoinsVideo.instance.IsVideoReady())
                {
                    doubleCashButton.SetActive(true);
                }
                else
                {
                    doubleCashButton.SetActive(false);
                }
            }
        }

    }
}
