namespace LittleRacers.Logic
{
    /// <summary>
    /// How a car drives, each attribute 0..1, and its class.
    /// </summary>
    public class CarAttributes
    {
        public float Speed;
        public float Acceleration;
        public float Handling;
        public float Grip;
        public float Braking;
        public CarClass Class;
    }
}
