/*
 * Moves the horizontal snap scroll list to the given screen index.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;

public class ScrollVehicles : MonoBehaviour
{
    public HorizontalScrollSnap scrollSnap;

    public void SwitchView(int view)
    {
        scrollSnap.GoToScreen(view);
    }
}
