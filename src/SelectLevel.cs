using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Text.RegularExpressions;
using ParkingGame;

/// <summary>
/// One of the chosen vehicle's five level buttons in Missions. The level's number is read from
/// the object name, so "Level3" of vehicle 1 is level 7 (zero-based 5v to 5v+4).
/// </summary>
public class SelectLevel : MonoBehaviour
{
    private int level;

    public void Start()
    {
        int.TryParse(Regex.Match(name, @"\d+").Value, out level);
        level += SaveSystem.GetSelectedVehicle() * 5 - 1;

        GetComponent<Text>().text = "LEVEL " + (level + 1) + (SaveSystem.IsLevelUnlocked(level) ? string.Empty : " LOCKED");
    }

    public void Click()
    {
        // A locked level starts nothing.
        if (SaveSystem.IsLevelUnlocked(level))
        {
            SaveSystem.SetSelectedLevel(level);
            LoadingScreen.instance.Show();
            SceneManager.LoadScene("Game");
        }
    }
}
