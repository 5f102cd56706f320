namespace LittleRacers.Logic
{
    /// <summary>
    /// How well the AI cars drive.
    /// </summary>
    public enum AIDifficulty
    {
        EASIEST = 1,
        EASY,
        MEDIUM,
        HARD,
        HARDEST,
    }
}
