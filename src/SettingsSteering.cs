/*
 * Binds a dropdown to the saved steering setting: the option index is the stored steering code, so
 * options must follow that code order.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsSteering : MonoBehaviour
{
    private Dropdown dropdown;

	void Start ()
    {
        dropdown = GetComponent<Dropdown>();
        dropdown.onValueChanged.AddListener(delegate { myDropdownValueChangedHandler(dropdown); });
        dropdown.value = SaveSystem.GetSteering();
    }

    void Destroy()
    {
        dropdown.onValueChanged.RemoveAllListeners();
    }

    void myDropdownValueChangedHandler(Dropdown target)
    {
        SaveSystem.SetSteering(target.value);
    }
}
