namespace LittleRacers.Logic
{
    /// <summary>A ghost car now replays other data.</summary>
    public delegate void GhostCarDataChangedHandler();
}
