namespace LittleRacers.Logic
{
    /// <summary>
    /// The session properties a host publishes, by index.
    /// </summary>
    public enum GameProperty
    {
        Car_Class,
        LapsPerRace,
        MaxPlayers,
        RaceNumber,
    }
}
