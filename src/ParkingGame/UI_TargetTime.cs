/*
 * Shows StaticHelper.targetTime as minutes, seconds and hundredths each time the object is
 * enabled; for example, 1 min 5.37 s gives "01:05:37". Hours are not shown, so 1:02:03 appears as
 * "02:03:00".
 */
using UnityEngine;
using UnityEngine.UI;

namespace ParkingGame
{
    public class UI_TargetTime : MonoBehaviour
    {
        private void OnEnable()
        {
            Refresh();
        }

        private void Refresh()
        {
            GetComponent<Text>().text = string.Format(
                "{0:00}:{1:00}:{2:00}",
                StaticHelper.instance.targetTime.Minutes,
                StaticHelper.instance.targetTime.Seconds,
                (StaticHelper.instance.targetTime.Milliseconds / 10));
        }
    }

}
