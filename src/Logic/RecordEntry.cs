namespace LittleRacers.Logic
{
    /// <summary>
    /// A record lap: who set it, its time in milliseconds, the car and its class.
    /// </summary>
    public class RecordEntry
    {
        public string ProfileName;
        public int LapTime;
        public CarSelection Car;
        public CarClass Class;
    }
}
