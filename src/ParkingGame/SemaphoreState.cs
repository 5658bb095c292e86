/*
 * Six light states; OrangeFlickering is value zero, so unset states read as it.
 */
namespace ParkingGame
{
    public enum SemaphoreState
    {
        OrangeFlickering,
        Red,
        RedAndOrange,
        Green,
        GreenFlickering,
        Orange
    }
}
