namespace LittleRacers.Logic
{
    /// <summary>
    /// A record lap: who set it, its time in milliseconds, the car and its class.
    /// </summary>
    public class RecordEntry
    {
        public string ProfileName { get; set; }
        public int LapTime { get; set; }
        public CarSelection Car { get; set; }
        public CarClass Class { get; set; }
    }
}
