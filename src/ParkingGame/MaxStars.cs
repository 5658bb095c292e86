namespace ParkingGame
{
    public enum MaxStars
    {
        /// <summary>
        /// The values equal the star counts, so casting to int gives the count.
        /// </summary>
        TWO = 2,
        THREE = 3
    }
}
