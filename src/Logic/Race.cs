using System;
using System.Collections.Generic;
using Barrage.Global;
using Microsoft.Xna.Framework;

namespace LittleRacers.Logic
{
    /// <summary>
    /// A race: its track and cars, its phases (loaded, a countdown, racing, the leader finished,
    /// finished; paused), and the laps, lap times and positions of the cars.
    /// </summary>
    public class Race : IDisposable
    {
        /// <summary>Countdown before the start, in milliseconds (shown as 5 to 1).</summary>
        public const long COUNTDOWN_TIME = 4999;
        /// <summary>Time the others have once the leader has finished, in milliseconds.</summary>
        public const long FINISH_TIME = 20000;
        /// <summary>With handicap, the most extra top speed a car far behind the leader gets.</summary>
        private const float MAX_HANDICAP = 0.2f;

        private readonly List<Car> finishedCars = new List<Car>();
        private readonly List<Car> sortedCars = new List<Car>();
        private readonly bool handicap;
        private RaceState pausedState;
        /// <summary>Milliseconds raced, not counting pauses.</summary>
        private long time;
        /// <summary>The game clock at the last update, so each frame counts what the clock counted.</summary>
        private long lastUpdateTime;
        private bool disposed;

        public Race(Track track, int targetLaps, bool handicap)
        {
            this.track = track;
            this.targetLaps = targetLaps;
            this.handicap = handicap;
            cars = new List<Car>();
            ghostCars = new List<GhostCar>();
            raceState = RaceState.Loaded;
            countdownTimeLeft = COUNTDOWN_TIME;
            lastUpdateTime = Timer.DefaultTimer.TotalTime;
        }

        private Track track;
        public Track Track
        {
            get { return track; }
        }

        private List<Car> cars;
        public List<Car> Cars
        {
            get { return cars; }
        }

        private List<GhostCar> ghostCars;
        public List<GhostCar> GhostCars
        {
            get { return ghostCars; }
        }

        private RaceState raceState;
        public RaceState RaceState
        {
            get { return raceState; }
        }

        private int targetLaps;
        public int TargetLaps
        {
            get { return targetLaps; }
        }

        private long countdownTimeLeft;
        /// <summary>Milliseconds left of the countdown.</summary>
        public long CountdownTimeLeft
        {
            get { return countdownTimeLeft; }
        }

        private long finishTimeLeft;
        /// <summary>Milliseconds left for the others once the leader has finished.</summary>
        public long FinishTimeLeft
        {
            get { return finishTimeLeft; }
        }

        private bool simulatePause;
        /// <summary>A pause that shows while the race goes on (online, where it cannot stop).</summary>
        public bool SimulatePause
        {
            get { return simulatePause; }
            set { simulatePause = value; }
        }

        /// <summary>The local driver sits out a simulated pause, so the race goes on without them.</summary>
        public bool IsSlowedDown
        {
            get { return SimulatePause; }
        }

        public event CarRemoveHandler OnRemoveCar;
        public event GhostCarRemoveHandler OnRemoveGhostCar;

        public bool Paused
        {
            get { return RaceState == RaceState.Paused || SimulatePause; }
        }

        /// <summary>The cars by position, the leader first.</summary>
        public IList<Car> SortedCars
        {
            get { return sortedCars; }
        }

        /// <summary>The cars that finished, in finish order.</summary>
        public IEnumerable<Car> FinishedCars
        {
            get { return finishedCars; }
        }

        public List<CarSelection> FinishedCarSelections
        {
            get { return finishedCars.ConvertAll(car => car.Selection); }
        }

        /// <summary>The car with the fastest lap of the race, or null before any lap.</summary>
        public Car BestLapCar
        {
            get
            {
                Car best = null;
                foreach (Car car in Cars)
                    if (car.RaceData.BestLap != null && (best == null || car.RaceData.BestLap.Time < best.RaceData.BestLap.Time))
                        best = car;
                return best;
            }
        }

        /// <summary>Puts a car on the next place of the grid.</summary>
        internal void AddCar(Car car)
        {
            car.Place(this, Cars.Count);
            Cars.Add(car);
            sortedCars.Add(car);
            car.RaceData.RacePosition = Cars.Count - 1;
        }

        internal void AddGhost(GhostCar ghost)
        {
            GhostCars.Add(ghost);
        }

        /// <summary>Takes a car out of the race (a player who left) and tells the scenes.</summary>
        internal void RemoveCar(Car car)
        {
            Cars.Remove(car);
            sortedCars.Remove(car);
            finishedCars.Remove(car);
            car.Dispose();
            if (OnRemoveCar != null)
                OnRemoveCar(car);
            foreach (GhostCar ghost in GhostCars.ToArray())
            {
                if (ghost.AssociatedCar == car)
                {
                    GhostCars.Remove(ghost);
                    if (OnRemoveGhostCar != null)
                        OnRemoveGhostCar(ghost);
                }
            }
        }

        /// <summary>Starts the countdown; nothing once it has started.</summary>
        public void StartCountdown()
        {
            if (RaceState == RaceState.Loaded)
                raceState = RaceState.Countdown;
        }

        /// <summary>The race stops before its end (online, when the host has ended it).</summary>
        internal void Cancel()
        {
            raceState = RaceState.Canceled;
        }

        /// <summary>Stops the race where it is; online it only shows the pause.</summary>
        public void Pause()
        {
            if (Multiplayer.Active)
            {
                SimulatePause = true;
                return;
            }
            if (RaceState == RaceState.Paused || RaceState == RaceState.Finished)
                return;
            pausedState = RaceState;
            raceState = RaceState.Paused;
            Engine.Physics.Enabled = false;
        }

        public void Resume()
        {
            if (RaceState != RaceState.Paused)
                return;
            raceState = pausedState;
            Engine.Physics.Enabled = true;
        }

        /// <summary>
        /// With handicap, a car behind the leader gets more top speed the further behind it is.
        /// </summary>
        internal float TopSpeedFactor(Car car)
        {
            if (!handicap || sortedCars.Count == 0 || car.RaceData.Finished)
                return 1;
            float behind = sortedCars[0].TotalProgress - car.TotalProgress;
            return 1 + MathHelper.Clamp(behind / Track.Length, 0, 1) * MAX_HANDICAP;
        }

        /// <summary>
        /// One frame: the countdown, the cars' driving, their laps and positions, and the finish.
        /// </summary>
        public void Update()
        {
            float dt = Timer.DefaultTimer.LastIntervalSeconds;
            long ms = Timer.DefaultTimer.TotalTime - lastUpdateTime;
            lastUpdateTime = Timer.DefaultTimer.TotalTime;
            switch (RaceState)
            {
                case RaceState.Countdown:
                    countdownTimeLeft = Math.Max(0, CountdownTimeLeft - ms);
                    if (CountdownTimeLeft == 0)
                    {
                        raceState = RaceState.Racing;
                        foreach (Car car in Cars)
                            car.Start();
                    }
                    foreach (Car car in Cars)
                        car.Update(dt);
                    break;
                case RaceState.Racing:
                case RaceState.LastLapFinished:
                    time += ms;
                    foreach (Car car in Cars.ToArray())
                    {
                        car.Update(dt);
                        UpdateLaps(car);
                    }
                    UpdatePositions();
                    if (RaceState == RaceState.LastLapFinished)
                    {
                        finishTimeLeft = Math.Max(0, FinishTimeLeft - ms);
                        if (FinishTimeLeft == 0 || finishedCars.Count == Cars.Count)
                            End();
                    }
                    break;
            }
        }

        /// <summary>
        /// Counts the start line crossings of a car: the first starts its first lap, each later
        /// one ends a lap (a line crossed backwards is taken off again), and the last lap ends its
        /// race.
        /// </summary>
        private void UpdateLaps(Car car)
        {
            RaceData data = car.RaceData;
            float progress = Track.Progress(car.Position);
            if (progress - car.LineProgress < -Track.Length / 2)
                car.Laps++;
            else if (progress - car.LineProgress > Track.Length / 2)
                car.Laps--;
            car.LineProgress = progress;
            if (data.Finished)
                return;

            if (car.Laps > data.ElapsedLaps)
            {
                data.ElapsedLaps = car.Laps;
                if (data.CurrentLap != null)
                {
                    data.CurrentLap.Time = (int)(time - data.LapStartTime);
                    LapCompleted(car, new LapData(data.CurrentLap.Time));
                }
                if (data.ElapsedLaps == TargetLaps)
                {
                    Finish(car);
                    return;
                }
                data.CurrentLap = new LapData(0);
                data.LapStartTime = time;
            }
            if (data.CurrentLap != null)
            {
                data.CurrentLap.Time = (int)(time - data.LapStartTime);
                foreach (GhostCar ghost in GhostCars)
                    if (ghost.AssociatedCar == car)
                        ghost.Update(data.CurrentLap.Time);
            }
        }

        /// <summary>Keeps a completed lap: last lap, best lap, the ghost and the track records.</summary>
        private void LapCompleted(Car car, LapData lap)
        {
            RaceData data = car.RaceData;
            data.LastLap = lap;
            bool best = data.BestLap == null || lap.Time < data.BestLap.Time;
            if (best)
                data.BestLap = lap;
            if (car is PlayerCar)
            {
                RecordEntry entry = new RecordEntry();
                entry.ProfileName = car.PlayerName;
                entry.LapTime = lap.Time;
                entry.Car = car.Selection;
                entry.Class = car.Attributes.Class;
                Track.Records.AddLap(entry);
            }
            foreach (GhostCar ghost in GhostCars)
                if (ghost.AssociatedCar == car)
                    ghost.LapCompleted(best);
        }

        private void Finish(Car car)
        {
            car.RaceData.Finished = true;
            car.RaceData.FinalPosition = finishedCars.Count;
            finishedCars.Add(car);
            car.Finish();
            if (RaceState == RaceState.Racing)
            {
                raceState = RaceState.LastLapFinished;
                finishTimeLeft = FINISH_TIME;
            }
        }

        /// <summary>The cars still racing when the time is up finish in their race order.</summary>
        private void End()
        {
            foreach (Car car in sortedCars)
                if (!car.RaceData.Finished)
                    Finish(car);
            raceState = RaceState.Finished;
        }

        /// <summary>Finished cars in finish order, then the others by distance raced.</summary>
        private void UpdatePositions()
        {
            sortedCars.Sort((a, b) =>
            {
                if (a.RaceData.Finished || b.RaceData.Finished)
                {
                    if (a.RaceData.Finished && b.RaceData.Finished)
                        return a.RaceData.FinalPosition.CompareTo(b.RaceData.FinalPosition);
                    return a.RaceData.Finished ? -1 : 1;
                }
                return b.TotalProgress.CompareTo(a.TotalProgress);
            });
            for (int i = 0; i < sortedCars.Count; i++)
                sortedCars[i].RaceData.RacePosition = i;
        }

        /// <summary>Takes the cars off the physics; a second call does nothing.</summary>
        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            foreach (Car car in Cars)
                car.Dispose();
            Engine.Physics.Enabled = true;
        }
    }
}
