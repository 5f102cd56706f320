namespace LittleRacers.Logic
{
    /// <summary>
    /// How the cars line up on the grid in a championship.
    /// </summary>
    public enum GridPosition
    {
        Random,
        Score,
        InvScore,
    }
}
