namespace LittleRacers.Logic
{
    /// <summary>
    /// A car's standing in its race: laps, lap times and position (0 is the leader).
    /// </summary>
    public class RaceData
    {
        public int RacePosition;
        public int FinalPosition;
        public bool Finished;
        /// <summary>Laps completed; -1 before the car first crosses the start line.</summary>
        public int ElapsedLaps;
        public LapData CurrentLap;
        public LapData LastLap;
        public LapData BestLap;
        /// <summary>When the current lap began (game time, ms).</summary>
        public long LapStartTime;
    }
}
