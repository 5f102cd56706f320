namespace LittleRacers.Logic
{
    /// <summary>
    /// What a car is doing: held before the start, racing, briefly out of control after a crash,
    /// or done.
    /// </summary>
    public enum CarState
    {
        Stunned,
        Racing,
        Crashed,
        EndFinished,
    }
}
