using System;
using Barrage.Global;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace LittleRacers.Logic
{
    /// <summary>A car touched something at that point.</summary>
    public delegate void CarCollisionHandler(Car car, Vector2 point);

    /// <summary>
    /// A car: its model and colours, and, in a race, its body, controls and race data.
    /// </summary>
    public class Car : IDisposable
    {
        /// <summary>The size of every car, in pixels.</summary>
        public static readonly Vector2 Size = new Vector2(48, 24);

        /// <summary>A car with no race, for the menus.</summary>
        public Car(CarSelection selection)
        {
            Selection = selection;
            Data = RaceLoader.CarsData[selection.CarName];
            Enabled = true;
            AcceptCarCollisions = true;
            LastRestoreTime = long.MinValue / 2;
        }

        public CarSelection Selection { get; private set; }
        public CarData Data { get; private set; }

        public CarAttributes Attributes
        {
            get { return Data.Attributes; }
        }

        /// <summary>The race the car is in, or null.</summary>
        public Race Race { get; protected set; }
        public RaceData RaceData { get; protected set; }
        public Body Body { get; protected set; }

        public Vector2 Position { get; protected set; }
        public float Rotation { get; protected set; }
        public CarState State { get; protected set; }
        /// <summary>Speed as a share of the car's top speed.</summary>
        public float RelativeSpeed { get; protected set; }
        public bool Enabled { get; protected set; }
        public bool IsSkidding { get; protected set; }
        public bool IsHorning { get; protected set; }
        public bool AcceptCarCollisions { get; protected set; }
        public bool Reverse { get; protected set; }
        /// <summary>How hard the car brakes, 0..1.</summary>
        public float Braking { get; protected set; }
        public bool WrongWay { get; protected set; }
        /// <summary>When the car was last put back on the road (game time, ms).</summary>
        public long LastRestoreTime { get; protected set; }

        /// <summary>The name shown for the driver.</summary>
        public virtual string PlayerName
        {
            get { return Data.Name; }
        }

        public event CarCollisionHandler OnCollision;

        /// <summary>Tells the listeners of a collision at that point.</summary>
        protected void RaiseCollision(Vector2 point)
        {
            if (OnCollision != null)
                OnCollision(this, point);
        }

        public virtual void Dispose()
        {
            OnCollision = null;
        }
    }
}
