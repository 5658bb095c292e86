using System;
using UnityEngine;

/// <summary>
/// The values that the scripts of one scene share.
/// </summary>
public class StaticHelper : MonoBehaviour
{
    public static StaticHelper instance { get; private set; }

    /// <summary>
    /// True until the first HouseAd of this run starts its download.
    /// </summary>
    public static bool firstRun = true;

    public int currentLevel;
    public int totalLevels;
    public int levelPoints;
    public int pointsWon;
    public int pointsToDouble;
    public int currentPrice;
    // GameTimer sets the stars from the elapsed time: 3, 2 or 1.
    public int starsAwarded = 3;
    public TimeSpan targetTime;
    public TimeSpan yourTime;
    public bool isRewind;

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
    }
}
