namespace LittleRacers.Logic
{
    /// <summary>
    /// A championship driver: their car and points.
    /// </summary>
    public class ChampionshipPlayerData
    {
        public CarSelection Selection;
        public int CurrentPoints;
    }
}
