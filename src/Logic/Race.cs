using System;
using System.Collections.Generic;

namespace LittleRacers.Logic
{
    /// <summary>A ghost car has left the race.</summary>
    public delegate void GhostCarRemoveHandler(GhostCar ghost);

    /// <summary>
    /// A race: its track and cars, its phases, laps and positions.
    /// </summary>
    public class Race : IDisposable
    {
        private const string RACES_ISSUE = "Races: quick race, start race and attract mode, with cars, AI, laps and scoring";

        public Track Track { get; private set; }
        public List<Car> Cars { get; private set; }
        public List<GhostCar> GhostCars { get; private set; }
        public RaceState RaceState { get; private set; }
        public int TargetLaps { get; private set; }
        /// <summary>Milliseconds left of the countdown.</summary>
        public long CountdownTimeLeft { get; private set; }
        /// <summary>Milliseconds left for the others once the leader has finished.</summary>
        public long FinishTimeLeft { get; private set; }
        public bool SimulatePause { get; set; }
        public bool IsSlowedDown { get; private set; }

        public event CarRemoveHandler OnRemoveCar;
        public event GhostCarRemoveHandler OnRemoveGhostCar;

        public bool Paused
        {
            get { return RaceState == RaceState.Paused || SimulatePause; }
        }

        public IList<Car> SortedCars
        {
            get { throw new NotImplementedException(RACES_ISSUE); }
        }

        public IEnumerable<Car> FinishedCars
        {
            get { throw new NotImplementedException(RACES_ISSUE); }
        }

        public List<CarSelection> FinishedCarSelections
        {
            get { throw new NotImplementedException(RACES_ISSUE); }
        }

        public Car BestLapCar
        {
            get { throw new NotImplementedException(RACES_ISSUE); }
        }

        public void StartCountdown()
        {
            throw new NotImplementedException(RACES_ISSUE);
        }

        public void Pause()
        {
            throw new NotImplementedException(RACES_ISSUE);
        }

        public void Resume()
        {
            throw new NotImplementedException(RACES_ISSUE);
        }

        public void Update()
        {
            throw new NotImplementedException(RACES_ISSUE);
        }

        public void Dispose()
        {
            throw new NotImplementedException(RACES_ISSUE);
        }
    }
}
