namespace LittleRacers.Logic
{
    /// <summary>
    /// What kind of game is being played.
    /// </summary>
    public enum GameMode
    {
        QuickRace,
        Championship,
        Multiplayer,
        Attract,
        /// <summary>
        /// The main menu's START button: a race set up on the track screen, like a quick race.
        /// </summary>
        RaceStart,
    }
}
