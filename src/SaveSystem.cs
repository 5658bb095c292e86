using UnityEngine;
using ParkingGame;

/// <summary>
/// The player's progress, kept in PlayerPrefs: unlocked levels and vehicles, completions, points
/// and settings.
/// </summary>
public static class SaveSystem
{
    public static bool IsFirstRun()
    {
        return PlayerPrefs.GetInt("FirstRun", 1) == 1;
    }

    public static void SetFirstRun()
    {
        PlayerPrefs.SetInt("FirstRun", 0);
    }

    public static void SetLevelUnlocked(int level)
    {
        PlayerPrefs.SetInt("LevelUnlocked" + level, 1);
    }

    public static bool IsLevelUnlocked(int level)
    {
        return PlayerPrefs.GetInt("LevelUnlocked" + level) == 1;
    }

    public static void UnlockVehicle(int vehicle)
    {
        PlayerPrefs.SetInt("VehicleUnlocked" + vehicle, 1);
    }

    public static bool IsVehicleUnlocked(int vehicle)
    {
        return PlayerPrefs.GetInt("VehicleUnlocked" + vehicle) == 1;
    }

    public static void SetSteering(int steering)
    {
        PlayerPrefs.SetInt("Steering", steering);
    }

    public static int GetSteering()
    {
        return PlayerPrefs.GetInt("Steering");
    }

    public static void SetLevelCompleted(int level)
    {
        PlayerPrefs.SetInt("LevelCompleted" + level, 1);
    }

    public static bool GetLevelCompleted(int level)
    {
        return PlayerPrefs.GetInt("LevelCompleted" + level) == 1;
    }

    public static int GetCurrentPoints()
    {
        return PlayerPrefs.GetInt("Points");
    }

    /// <summary>
    /// A negative amount deducts. refreshCoins fires RefreshCoins so the coins display follows.
    /// </summary>
    public static void AddPoints(int points, bool refreshCoins)
    {
        PlayerPrefs.SetInt("Points", GetCurrentPoints() + points);

        if (refreshCoins)
        {
            EventManager.Trigger("RefreshCoins");
        }
    }

    public static void SetSelectedLevel(int level)
    {
        PlayerPrefs.SetInt("SelectedLevel", level);
    }

    public static int GetSelectedLevel()
    {
        return PlayerPrefs.GetInt("SelectedLevel");
    }

    public static void SetSelectedVehicle(int vehicle)
    {
        PlayerPrefs.SetInt("SelectedVehicle", vehicle);
    }

    public static int GetSelectedVehicle()
    {
        return PlayerPrefs.GetInt("SelectedVehicle");
    }

    public static void SetLevelPointsWon(int level, int points)
    {
        PlayerPrefs.SetInt("LevelPointsWon" + level, points);
    }

    public static int GetLevelPointsWon(int level)
    {
        return PlayerPrefs.GetInt("LevelPointsWon" + level);
    }

    /// <summary>
    /// Videos still to watch before the vehicle unlocks; -1 until the count is seeded.
    /// </summary>
    public static int GetUnlockVehicleVideo(int vehicle)
    {
        return PlayerPrefs.GetInt("UnlockVehicleVideo" + vehicle, -1);
    }

    /// <summary>
    /// Seeds the count of videos left, while -1 counts one watched video.
    /// </summary>
    public static void SetUnlockVehicleVideo(int vehicle, int videos)
    {
        if (videos == -1)
        {
            videos = GetUnlockVehicleVideo(vehicle) - 1;
        }

        PlayerPrefs.SetInt("UnlockVehicleVideo" + vehicle, videos);
    }
}
