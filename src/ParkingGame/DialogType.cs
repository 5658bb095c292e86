namespace ParkingGame
{
    /// <summary>
    /// The garage's dialogs, as indexes into its dialogs array.
    /// </summary>
    public enum DialogType
    {
        UnlockVehicle = 0,
        NotEnoughPoints = 1
    }
}
