using Microsoft.Xna.Framework;

namespace LittleRacers.Logic
{
    /// <summary>
    /// The ghost of a player's car, replaying its best lap so far.
    /// </summary>
    public class GhostCar
    {
        public Vector2 Position { get; private set; }
        public float Angle { get; private set; }
        public bool Enabled { get; private set; }
        public Car AssociatedCar { get; private set; }
        public CarSelection Selection { get; private set; }

        public Vector2 Size
        {
            get { return Car.Size; }
        }

        public event GhostCarDataChangedHandler DataChanged;
    }
}
