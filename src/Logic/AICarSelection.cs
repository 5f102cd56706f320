namespace LittleRacers.Logic
{
    /// <summary>
    /// The car of an AI driver, and how well it drives.
    /// </summary>
    public class AICarSelection : DummyCarSelection
    {
        public AIDifficulty Difficulty;
    }
}
