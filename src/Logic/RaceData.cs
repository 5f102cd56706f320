namespace LittleRacers.Logic
{
    /// <summary>
    /// A car's standing in its race: laps, lap times and position (0 is the leader).
    /// </summary>
    public class RaceData
    {
        public int RacePosition { get; set; }
        public int FinalPosition { get; set; }
        public bool Finished { get; set; }
        /// <summary>Laps completed; -1 before the car first crosses the start line.</summary>
        public int ElapsedLaps { get; set; }
        public LapData CurrentLap { get; set; }
        public LapData LastLap { get; set; }
        public LapData BestLap { get; set; }
        /// <summary>When the current lap began (game time, ms).</summary>
        public long LapStartTime { get; set; }
    }
}
