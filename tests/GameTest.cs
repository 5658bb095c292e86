using System;
using System.IO;
using System.Net;
using System.Net.Http;
using ParkingExample;
using ParkingGame;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ParkingTests
{
    /// <summary>
    /// Each test starts the program afresh through the example's host: new saved data, the Start
    /// scene, and downloads sent to a closed loopback port unless a test serves them.
    /// </summary>
    public abstract class GameTest
    {
        protected readonly Host host;

        protected GameTest()
        {
            host = new Host(Path.Combine(AppContext.BaseDirectory, "playerprefs.txt"));
            PlayerPrefs.DeleteAll();
            Advertisement.ready = true;
            HouseAd.isReady = false;
            StaticHelper.firstRun = true;
            RemoteSettings.houseAdShowTimesCounter = 0;
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
            host.Start();
        }

        /// <summary>Runs the commands in order; returns what the last one printed.</summary>
        protected string Run(params string[] commands)
        {
            string output = "";
            foreach (string command in commands)
                output = host.Run(command);
            return output;
        }

        /// <summary>From the Start scene through the Garage (its vehicle unlocked) to the given level in the Game scene.</summary>
        protected string PlayLevel(int level)
        {
            SaveSystem.UnlockVehicle(level / 5);
            SaveSystem.SetLevelUnlocked(level);
            Run("wait 0.7");
            for (int i = 0; i < level / 5; i++)
                Run("click Next");
            return Run("click Play", "wait 0.1", "click Level" + (level % 5 + 1), "wait 0.3", "show");
        }
    }
}
