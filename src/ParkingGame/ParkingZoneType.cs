/*
 * Three parking zone kinds; Default is value zero, so uninitialized fields read Default.
 */
namespace ParkingGame
{
    public enum ParkingZoneType
    {
        Default,
        FrontCarZone,
        RearCarZone
    }
}
