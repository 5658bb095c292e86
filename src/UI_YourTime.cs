/*
 * Shows StaticHelper.yourTime, set by GameEvents.ShowCompleted, as minutes, seconds and hundredths
 * each time it is enabled. Hours are not shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_YourTime : MonoBehaviour
{
    private void OnEnable()
    {
        Refresh();
    }

    private void Refresh()
    {
        // The same layout as UI_TargetTime.
        GetComponent<Text>().text = string.Format(
            "{0:00}:{1:00}:{2:00}",
            StaticHelper.instance.yourTime.Minutes,
            StaticHelper.instance.yourTime.Seconds,
            (StaticHelper.instance.yourTime.Milliseconds / 10));
    }
}
