/*
 * Four barrier states; Down is value zero, so unset fields default to Down.
 */
namespace ParkingGame
{
    public enum GateBarrierState
    {
        Down,
        Up,
        MoveUp,
        MoveDown
    }
}
