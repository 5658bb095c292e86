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
        // The outer Format has no placeholders, so it returns the inner string unchanged, in the
        // same layout as UI_TargetTime.
        GetComponent<Text>().text = string.Format(
            "" + string.Format(
            "{0:00}:{1:00}:{2:00}",
            StaticHelper.instance.yourTime.Minutes,
            StaticHelper.instance.yourTime.Seconds,
            (StaticHelper.instance.yourTime.Milliseconds / 10)));
    }
}
