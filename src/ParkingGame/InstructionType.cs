/*
 * Nine instruction kinds; None is value zero, the default for any unset field.
 */
namespace ParkingGame
{
    public enum InstructionType
    {
        None,
        TurnLeft,
        TurnRight,
        SlowDown,
        GoToGateBarrier,
        ParkHere,
        ParkInReverse,
        ReverseAndGo,
        PassGreenCheckpoints
    }
}
