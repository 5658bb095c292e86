/*
 * Shows the current price from StaticHelper.instance in this object's Text component, refreshing
 * on enable or when RefreshPrice is called.
 */
using UnityEngine;
using UnityEngine.UI;
namespace ParkingGame{
public class CarPrice : MonoBehaviour
{
    private Text text;

    public void OnEnable()
    {

        RefreshPrice();
    }

    void Start()
    {
        text = GetComponent<Text>();
    }

    public void RefreshPrice()
    {
        // Looks up the Text component itself because OnEnable runs before Start, when the cached
        // text field is still unset.
        GetComponent<Text>().text = string.Empty + StaticHelper.instance.currentPrice;
    }
}
}
