namespace LittleRacers.Logic
{
    /// <summary>
    /// The eight classes of cars, 0..7; UNKNOWN means no class is set (any), RANDOM one at random.
    /// </summary>
    public enum CarClass
    {
        RANDOM = -2,
        UNKNOWN = -1,
        Light,
        Medium,
        Heavy,
        BasicProto,
        AdvancedProto,
        Classic,
        TruckRally,
        Formula,
    }
}
