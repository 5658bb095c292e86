namespace ParkingGame
{
    public enum SteeringType
    {
        /// <summary>
        /// This is zero, so a field left unset reads as Default.
        /// </summary>
        Default = 0
    }
}
