/*
 * Three direction settings; Disabled is value zero and therefore the default value.
 */
namespace ParkingGame
{
    public enum SemaphoreDirection
    {
        Disabled,
        First,
        Second
    }
}
