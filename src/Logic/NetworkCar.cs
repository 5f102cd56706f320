using Microsoft.Xna.Framework;

namespace LittleRacers.Logic
{
    /// <summary>
    /// The car of a player on another machine: it goes where that machine last said.
    /// </summary>
    public class NetworkCar : Car
    {
        private readonly string gamertag;
        private bool received;
        private Vector2 position, velocity;
        private float rotation, angularVelocity;

        public NetworkCar(CarSelection selection, string gamertag)
            : base(selection)
        {
            this.gamertag = gamertag;
        }

        public override string PlayerName
        {
            get { return gamertag; }
        }

        /// <summary>Keeps the car's state as its machine sent it, for the next update.</summary>
        internal void SetState(Vector2 position, float rotation, Vector2 velocity, float angularVelocity,
            float relativeSpeed, bool horning, bool skidding, float braking, bool reverse)
        {
            this.position = position;
            this.rotation = rotation;
            this.velocity = velocity;
            this.angularVelocity = angularVelocity;
            RelativeSpeed = relativeSpeed;
            IsHorning = horning;
            IsSkidding = skidding;
            Braking = braking;
            Reverse = reverse;
            received = true;
        }

        /// <summary>Puts the car where its machine said; between states the physics moves it on.</summary>
        internal override void Update(float dt)
        {
            RecoverFromCrash();
            if (!received)
                return;
            received = false;
            Body.Position = position;
            Body.Rotation = rotation;
            Body.LinearVelocity = velocity;
            Body.AngularVelocity = angularVelocity;
        }
    }
}
