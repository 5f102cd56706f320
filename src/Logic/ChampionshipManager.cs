using System;
using System.Collections.Generic;
using System.Linq;

namespace LittleRacers.Logic
{
    /// <summary>
    /// A championship, single-player or a multiplayer series: its drivers and their points, the
    /// races run and the next track. Points go by finishing place, 10, 8, 6, 5, 4, 3, 2, 1 for the
    /// first eight, and one more for the fastest lap of the race.
    /// </summary>
    public static class ChampionshipManager
    {
        private static readonly int[] POINTS = { 10, 8, 6, 5, 4, 3, 2, 1 };
        private const int BEST_LAP_POINTS = 1;

        private static readonly List<ChampionshipPlayerData> drivers = new List<ChampionshipPlayerData>();
        private static readonly Random random = new Random();
        /// <summary>
        /// A race was set up (or, for a machine that joined a race in progress, is run by the
        /// others) and not yet scored, so a race is never scored twice.
        /// </summary>
        internal static bool RacePrepared;

        private static CarClass carClass;
        public static CarClass CarClass
        {
            get { return carClass; }
        }

        private static int championshipRaces;
        public static int ChampionshipRaces
        {
            get { return championshipRaces; }
        }

        private static int elapsedRaces;
        public static int ElapsedRaces
        {
            get { return elapsedRaces; }
            internal set { elapsedRaces = value; }
        }

        private static bool isOver;
        public static bool IsOver
        {
            get { return isOver; }
        }

        private static string nextTrack;
        public static string NextTrack
        {
            get { return nextTrack; }
            internal set { nextTrack = value; }
        }

        private static int laps;
        internal static int Laps
        {
            get { return laps; }
        }

        private static GridPosition gridRule;
        internal static GridPosition GridRule
        {
            get { return gridRule; }
        }

        private static bool handicap;
        internal static bool Handicap
        {
            get { return handicap; }
        }

        /// <summary>A grid decided elsewhere (online, the host's), used by the next race only.</summary>
        internal static List<CarSelection> Grid;

        /// <summary>
        /// Starts a championship: its settings, the AI drivers (cars of its class, or of any class
        /// when it has none) with no points, and the first track.
        /// </summary>
        public static void SetupChampionship(CarClass carClass, int races, int laps, GridPosition grid, bool handicap, int iaNumber, AIDifficulty difficulty)
        {
            Configure(carClass, races, laps, grid, handicap);
            drivers.Clear();
            RaceLoader.ResetData();
            RaceLoader.SelectedClass = carClass;
            RaceLoader.AddIA(iaNumber, difficulty);
            foreach (CarSelection selection in RaceLoader.SelectedCars)
                drivers.Add(new ChampionshipPlayerData { Selection = selection });
            RaceLoader.SelectedCars.Clear();
            Restart(true);
        }

        /// <summary>The championship's settings, its drivers kept (online, as the host sets them).</summary>
        internal static void Configure(CarClass carClass, int races, int laps, GridPosition grid, bool handicap)
        {
            ChampionshipManager.carClass = carClass;
            championshipRaces = races;
            ChampionshipManager.laps = laps;
            gridRule = grid;
            ChampionshipManager.handicap = handicap;
        }

        /// <summary>
        /// Everyone back to no points and no race run; a new first track when asked (online, the
        /// host picks it for everyone).
        /// </summary>
        internal static void Restart(bool pickTrack)
        {
            foreach (ChampionshipPlayerData driver in drivers)
                driver.CurrentPoints = 0;
            elapsedRaces = 0;
            RacePrepared = false;
            isOver = false;
            if (pickTrack)
                nextTrack = PickTrack();
        }

        /// <summary>Adds the driver of another machine, with the points it has there.</summary>
        internal static void AddDriver(CarSelection selection, int points)
        {
            drivers.Add(new ChampionshipPlayerData { Selection = selection, CurrentPoints = points });
        }

        /// <summary>Takes out a driver who left.</summary>
        internal static void RemoveDriver(CarSelection selection)
        {
            drivers.RemoveAll(d => d.Selection == selection);
        }

        /// <summary>The car of the local player on that pad, or null.</summary>
        internal static PlayerCarSelection FindPlayer(Microsoft.Xna.Framework.PlayerIndex index)
        {
            ChampionshipPlayerData driver = drivers.Find(d => d.Selection is PlayerCarSelection
                && ((PlayerCarSelection)d.Selection).PlayerIndex == index);
            return driver != null ? (PlayerCarSelection)driver.Selection : null;
        }

        /// <summary>Adds a driver, or gives a driver on the same pad this car, keeping the points.</summary>
        public static void SetPlayerSelection(PlayerCarSelection selection)
        {
            ChampionshipPlayerData driver = drivers.Find(d => d.Selection is PlayerCarSelection
                && ((PlayerCarSelection)d.Selection).PlayerIndex == selection.PlayerIndex);
            if (driver == null)
                drivers.Add(new ChampionshipPlayerData { Selection = selection });
            else
                driver.Selection = selection;
        }

        /// <summary>
        /// Sets up the next race in RaceLoader: its track, laps, class and handicap, and every
        /// driver's car in grid order (at random, by points, or by points from the fewest).
        /// </summary>
        public static void PrepareNextRace()
        {
            RaceLoader.ResetData();
            RaceLoader.SelectedTrack = NextTrack;
            RaceLoader.LapNumber = Laps;
            RaceLoader.SelectedClass = CarClass;
            RaceLoader.HandicapEnabled = Handicap;
            RacePrepared = true;
            RaceLoader.SelectedCars.AddRange(Grid ?? GridOrder());
            Grid = null;
        }

        /// <summary>Every driver's car in grid order: at random, by points, or from the fewest points.</summary>
        internal static List<CarSelection> GridOrder()
        {
            List<ChampionshipPlayerData> order = new List<ChampionshipPlayerData>(drivers);
            switch (GridRule)
            {
                case GridPosition.Random:
                    lock (random)
                    {
                        for (int i = order.Count - 1; i > 0; i--)
                        {
                            int j = random.Next(i + 1);
                            ChampionshipPlayerData swap = order[i];
                            order[i] = order[j];
                            order[j] = swap;
                        }
                    }
                    break;
                case GridPosition.Score:
                    order = order.OrderByDescending(driver => driver.CurrentPoints).ToList();
                    break;
                case GridPosition.InvScore:
                    order = order.OrderBy(driver => driver.CurrentPoints).ToList();
                    break;
            }
            return order.ConvertAll(driver => driver.Selection);
        }

        /// <summary>
        /// Scores a race (once): points by finishing place and for the best lap; then picks the
        /// next track, or ends the championship after its last race.
        /// </summary>
        public static void RaceFinished(List<CarSelection> finished, Car bestLapCar)
        {
            if (!RacePrepared)
                return;
            RacePrepared = false;
            for (int i = 0; i < finished.Count && i < POINTS.Length; i++)
            {
                ChampionshipPlayerData driver = GetData(finished[i]);
                if (driver != null)
                    driver.CurrentPoints += POINTS[i];
            }
            if (bestLapCar != null && GetData(bestLapCar.Selection) != null)
                GetData(bestLapCar.Selection).CurrentPoints += BEST_LAP_POINTS;
            elapsedRaces++;
            if (ElapsedRaces >= ChampionshipRaces)
                isOver = true;
            else
                nextTrack = PickTrack();
        }

        /// <summary>The championship data of the driver of that car.</summary>
        public static ChampionshipPlayerData GetData(CarSelection selection)
        {
            return drivers.Find(d => d.Selection == selection);
        }

        /// <summary>A track at random, another than the last one where there is a choice.</summary>
        private static string PickTrack()
        {
            List<string> tracks = RaceLoader.GetAvailableTracks();
            if (tracks.Count > 1)
                tracks.Remove(NextTrack);
            lock (random)
                return tracks[random.Next(tracks.Count)];
        }
    }
}
