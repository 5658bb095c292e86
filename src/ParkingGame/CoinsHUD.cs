/*
 * Shows the saved point total in a Text and redraws it whenever the "RefreshCoins" event fires,
 * for example after UnlockVehicle spends points.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ParkingGame
{
    public class CoinsHUD : MonoBehaviour
    {
        public Text coinsValue;

        public void OnEnable()
        {
            EventManager.StartListening("RefreshCoins", RefreshCoins);
        }

        void OnDisable()
        {
            EventManager.StopListening("RefreshCoins", RefreshCoins);
        }

        void Start()
        {
            if (coinsValue == null)
            {
                coinsValue = GetComponent<Text>();
            }

            RefreshCoins();
        }

        public void RefreshCoins()
        {
            // Any exception while reading the points or writing the label, such as a missing Text,
            // is swallowed and the label keeps its old value.
            try
            {
                coinsValue.text = string.Empty + SaveSystem.GetCurrentPoints();
            }
            catch
            {
            }
        }
    }
}
