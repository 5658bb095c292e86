namespace ParkingGame
{
    public enum Vehicle
    {
        /// <summary>
        /// Car1 is 0, matching GameScene, which names vehicle 0 Car1.
        /// </summary>
        Car1 = 0
    }
}
