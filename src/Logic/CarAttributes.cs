namespace LittleRacers.Logic
{
    /// <summary>
    /// How a car drives, each attribute 0..1, and its class.
    /// </summary>
    public class CarAttributes
    {
        public float Speed { get; set; }
        public float Acceleration { get; set; }
        public float Handling { get; set; }
        public float Grip { get; set; }
        public float Braking { get; set; }
        public CarClass Class { get; set; }
    }
}
