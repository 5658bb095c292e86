/*
 * Serializable vehicle kinds; Unselected is value zero, so unset fields read Unselected.
 */
using System;


namespace ParkingGame
{
    [Serializable]
    public enum VehicleType
    {
        Unselected,
        Car,
        Forklift,
        Bus,
        Truck
    }
}
