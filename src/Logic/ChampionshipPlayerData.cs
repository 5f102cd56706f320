namespace LittleRacers.Logic
{
    /// <summary>
    /// A championship driver: their car and points.
    /// </summary>
    public class ChampionshipPlayerData
    {
        public CarSelection Selection { get; set; }
        public int CurrentPoints { get; set; }
    }
}
