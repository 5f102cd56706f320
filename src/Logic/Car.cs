using System;
using Barrage.Global;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace LittleRacers.Logic
{
    /// <summary>
    /// A car: its model and colours, and, in a race, its body on the physics and how it drives.
    /// The driver (a pad, the AI or the network) sets the controls; the car turns them into
    /// movement by its attributes and the ground under it.
    /// </summary>
    public class Car : IDisposable
    {
        /// <summary>The size of every car, in pixels.</summary>
        public static readonly Vector2 Size = new Vector2(48, 24);

        #region Driving constants
        /// <summary>Top speed, pixels a second, from the worst to the best Speed.</summary>
        private const float MIN_TOP_SPEED = 180, TOP_SPEED_RANGE = 220;
        /// <summary>Acceleration, pixels a second a second.</summary>
        private const float MIN_ACCELERATION = 120, ACCELERATION_RANGE = 220;
        private const float MIN_BRAKING = 250, BRAKING_RANGE = 350;
        /// <summary>Turn rate at speed, radians a second.</summary>
        private const float MIN_TURN = 2.2f, TURN_RANGE = 1.8f;
        /// <summary>How fast sideways sliding dies away, a second.</summary>
        private const float MIN_GRIP = 4, GRIP_RANGE = 8;
        /// <summary>Reverse top speed, as a share of the top speed.</summary>
        private const float REVERSE_SHARE = 0.35f;
        /// <summary>Sideways speed above which the tyres skid.</summary>
        private const float SKID_SPEED = 45;
        private const float MASS = 10;
        /// <summary>A car put back on the road lets other cars through for this long (ms).</summary>
        private const long GHOSTED_TIME = 2000;
        /// <summary>A hard hit leaves the car out of control for this long (ms).</summary>
        private const long CRASH_TIME = 500;
        /// <summary>Lost off the road or stuck for this long (ms): restored.</summary>
        private const long LOST_TIME = 2000;
        private const long WRONG_WAY_TIME = 1000;
        #endregion

        /// <summary>The controls this frame, set by the driver: throttle and brake 0..1, steer -1..1.</summary>
        protected float throttle, brake, steer;

        private Geom geom;
        private long crashTime;
        private float lostTime, wrongWayTime;

        /// <summary>A car with no race, for the menus.</summary>
        public Car(CarSelection selection)
        {
            this.selection = selection;
            data = RaceLoader.CarsData[selection.CarName];
            enabled = true;
            acceptCarCollisions = true;
            lastRestoreTime = long.MinValue / 2;
        }

        private CarSelection selection;
        public CarSelection Selection
        {
            get { return selection; }
        }

        private CarData data;
        public CarData Data
        {
            get { return data; }
        }

        public CarAttributes Attributes
        {
            get { return Data.Attributes; }
        }

        private Race race;
        /// <summary>The race the car is in, or null.</summary>
        public Race Race
        {
            get { return race; }
        }

        private RaceData raceData;
        public RaceData RaceData
        {
            get { return raceData; }
        }

        private Body body;
        public Body Body
        {
            get { return body; }
        }

        public Vector2 Position
        {
            get { return Body != null ? Body.Position : Vector2.Zero; }
        }

        public float Rotation
        {
            get { return Body != null ? Body.Rotation : 0; }
        }

        private CarState state;
        public CarState State
        {
            get { return state; }
        }

        private float relativeSpeed;
        /// <summary>Speed as a share of the car's top speed on the road.</summary>
        public float RelativeSpeed
        {
            get { return relativeSpeed; }
            protected set { relativeSpeed = value; }
        }

        private bool enabled;
        /// <summary>False for a car that is silenced and leaves no skid marks.</summary>
        public bool Enabled
        {
            get { return enabled; }
        }

        private bool isSkidding;
        public bool IsSkidding
        {
            get { return isSkidding; }
            protected set { isSkidding = value; }
        }

        private bool isHorning;
        public bool IsHorning
        {
            get { return isHorning; }
            protected set { isHorning = value; }
        }

        private bool acceptCarCollisions;
        /// <summary>False while the car lets other cars through.</summary>
        public bool AcceptCarCollisions
        {
            get { return acceptCarCollisions; }
        }

        private bool reverse;
        public bool Reverse
        {
            get { return reverse; }
            protected set { reverse = value; }
        }

        private float braking;
        /// <summary>How hard the car brakes, 0..1.</summary>
        public float Braking
        {
            get { return braking; }
            protected set { braking = value; }
        }

        private bool wrongWay;
        public bool WrongWay
        {
            get { return wrongWay; }
        }

        private long lastRestoreTime;
        /// <summary>When the car was last put back on the road (game time, ms).</summary>
        public long LastRestoreTime
        {
            get { return lastRestoreTime; }
        }

        /// <summary>Laps crossed, less laps crossed backwards; -1 before the start line.</summary>
        internal int Laps;
        /// <summary>Distance along the racing line last frame.</summary>
        internal float LineProgress;

        /// <summary>Distance along the racing line since the start line, over every lap.</summary>
        internal float TotalProgress
        {
            get { return Laps * Race.Track.Length + LineProgress; }
        }

        /// <summary>The name shown for the driver.</summary>
        public virtual string PlayerName
        {
            get { return Data.Name; }
        }

        public event CarCollisionHandler OnCollision;

        /// <summary>Puts the car on the track's grid place, on the physics.</summary>
        internal void Place(Race race, int place)
        {
            this.race = race;
            raceData = new RaceData();
            RaceData.ElapsedLaps = -1;
            Laps = -1;
            state = CarState.Stunned;
            body = new Body(MASS);
            Body.Position = race.Track.GridPosition(place);
            Body.Rotation = race.Track.GridAngle(place);
            Body.LinearDragCoefficient = 0.2f;
            geom = new Geom(Body);
            geom.AddCircle(new Vector2(Size.X / 4, 0), Size.Y / 2);
            geom.AddCircle(new Vector2(-Size.X / 4, 0), Size.Y / 2);
            geom.OnCollision += Collided;
            Engine.Physics.Add(Body);
            Engine.Physics.Add(geom);
            LineProgress = race.Track.Progress(Body.Position);
        }

        private void Collided(Geom geometry, Geom other, Vector2 point)
        {
            if (RelativeSpeed > 0.4f && State == CarState.Racing)
            {
                state = CarState.Crashed;
                crashTime = Timer.DefaultTimer.TotalTime;
            }
            if (OnCollision != null)
                OnCollision(this, point);
        }

        /// <summary>A crashed car is back in control once CRASH_TIME has passed.</summary>
        protected void RecoverFromCrash()
        {
            if (State == CarState.Crashed && Timer.DefaultTimer.TotalTime - crashTime > CRASH_TIME)
                state = CarState.Racing;
        }

        /// <summary>Sets the controls for this frame; the base car lets go of everything.</summary>
        protected virtual void ReadControls()
        {
            throttle = 0;
            brake = 0;
            steer = 0;
        }

        /// <summary>
        /// One frame of driving: held still before the start, then the controls, the ground and
        /// the car's attributes set its speed and turn.
        /// </summary>
        internal virtual void Update(float dt)
        {
            long now = Timer.DefaultTimer.TotalTime;
            ReadControls();
            if (State == CarState.Stunned)
            {
                // Held on the grid until the race starts; only the horn works.
                Body.LinearVelocity = Vector2.Zero;
                Body.AngularVelocity = 0;
                relativeSpeed = 0;
                return;
            }
            if (State == CarState.EndFinished)
            {
                throttle = 0;
                brake = 0.3f;
                steer = 0;
            }
            else if (State == CarState.Crashed)
            {
                RecoverFromCrash();
                steer = 0;
            }
            acceptCarCollisions = now - LastRestoreTime > GHOSTED_TIME;
            geom.CollisionEnabled = AcceptCarCollisions;

            Track track = Race.Track;
            TrackSurfaceData surface = track.GetSurfaceData(Position);
            float roadTopSpeed = (MIN_TOP_SPEED + TOP_SPEED_RANGE * Attributes.Speed) * Race.TopSpeedFactor(this);
            float topSpeed = roadTopSpeed * surface.Grip;
            float acceleration = MIN_ACCELERATION + ACCELERATION_RANGE * Attributes.Acceleration;

            Vector2 forward = new Vector2((float)Math.Cos(Rotation), (float)Math.Sin(Rotation));
            Vector2 right = new Vector2(-forward.Y, forward.X);
            float along = Vector2.Dot(Body.LinearVelocity, forward);
            float sideways = Vector2.Dot(Body.LinearVelocity, right);

            braking = 0;
            // A finished car, or one sitting out a simulated pause, brakes to a stop; only a driver reverses.
            if (brake > 0 && (along > 10 || State == CarState.EndFinished || Race.SimulatePause))
            {
                braking = brake;
                along = Math.Max(0, along - (MIN_BRAKING + BRAKING_RANGE * Attributes.Braking) * brake * dt);
            }
            else if (brake > 0)
            {
                along = Math.Max(-topSpeed * REVERSE_SHARE, along - acceleration * 0.6f * brake * dt);
            }
            else if (throttle > 0 && along < topSpeed * throttle)
            {
                along = Math.Min(topSpeed * throttle, along + acceleration * throttle * dt);
            }
            if (throttle == 0 && brake == 0)
                along *= 1 - 0.8f * dt;
            if (along > topSpeed)
                along -= (along - topSpeed) * 2 * dt;
            reverse = along < -5;

            float turn = steer * (MIN_TURN + TURN_RANGE * Attributes.Handling) * MathHelper.Clamp(Math.Abs(along) / 80, 0, 1);
            sideways *= MathHelper.Clamp(1 - (MIN_GRIP + GRIP_RANGE * Attributes.Grip) * surface.Grip * dt, 0, 1);
            isSkidding = Math.Abs(sideways) > SKID_SPEED || (Braking > 0.5f && along > roadTopSpeed * 0.5f);

            Vector2 velocity = forward * along + right * sideways;
            Body.ApplyImpulse((velocity - Body.LinearVelocity) * Body.Mass);
            Body.AngularVelocity = along < 0 ? -turn : turn;
            relativeSpeed = MathHelper.Clamp(velocity.Length() / roadTopSpeed, 0, 1);

            KeepOnTrack(dt, along, forward);
        }

        /// <summary>
        /// Keeps the car inside the track, tells when it goes the wrong way, and puts it back on
        /// the road when it is lost off it or stuck.
        /// </summary>
        private void KeepOnTrack(float dt, float along, Vector2 forward)
        {
            Track track = Race.Track;
            Body.Position = Vector2.Clamp(Body.Position, Size / 2, track.Size - Size / 2);

            bool wrong = along > 20 && Vector2.Dot(forward, track.DirectionAt(LineProgress)) < -0.3f;
            wrongWayTime = wrong ? wrongWayTime + dt * 1000 : 0;
            wrongWay = wrongWayTime > WRONG_WAY_TIME;

            bool lost = track.DistanceFromLine(Position) > track.RoadWidth * 1.5f || (throttle > 0.5f && Math.Abs(along) < 10);
            lostTime = lost && State != CarState.EndFinished ? lostTime + dt * 1000 : 0;
            if (lostTime > LOST_TIME)
                Restore();
        }

        /// <summary>Puts the car back on the racing line where it left it, stopped.</summary>
        public void Restore()
        {
            Track track = Race.Track;
            Vector2 direction = track.DirectionAt(LineProgress);
            Body.Position = track.PointAt(LineProgress);
            Body.Rotation = (float)Math.Atan2(direction.Y, direction.X);
            Body.LinearVelocity = Vector2.Zero;
            Body.AngularVelocity = 0;
            lastRestoreTime = Timer.DefaultTimer.TotalTime;
            lostTime = 0;
        }

        /// <summary>The race has started: the car may go.</summary>
        internal void Start()
        {
            state = CarState.Racing;
        }

        /// <summary>The car has done its laps.</summary>
        internal void Finish()
        {
            state = CarState.EndFinished;
        }

        /// <summary>Takes the car off the physics.</summary>
        public virtual void Dispose()
        {
            OnCollision = null;
            if (Body != null)
            {
                Engine.Physics.Remove(Body);
                Engine.Physics.Remove(geom);
            }
        }
    }
}
