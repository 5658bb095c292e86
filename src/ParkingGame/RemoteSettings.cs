using UnityEngine;

namespace ParkingGame
{
    /// <summary>
    /// House-ad settings: the downloaded ad, whether ads show (1 is on), and how often they may
    /// show in one run.
    /// </summary>
    public static class RemoteSettings
    {
        public static Sprite houseAd;
        public static int showHouseAd = 1;
        public static int houseAdShowTimesCounter = 0;
        public static int houseAdShowTimesMax = 3;
    }
}
