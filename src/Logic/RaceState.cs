namespace LittleRacers.Logic
{
    /// <summary>
    /// The phases of a race, in order; LastLapFinished means the leader has finished and the
    /// others have FinishTimeLeft.
    /// </summary>
    public enum RaceState
    {
        Loaded,
        Countdown,
        Racing,
        LastLapFinished,
        Finished,
        Paused,
        Canceled,
    }
}
