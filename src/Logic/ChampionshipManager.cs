using System;
using System.Collections.Generic;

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
        private static int laps;
        private static GridPosition grid;
        private static bool handicap;
        /// <summary>A race was set up and not yet scored, so a race is never scored twice.</summary>
        private static bool racePrepared;

        public static CarClass CarClass { get; private set; }
        public static int ChampionshipRaces { get; private set; }
        public static int ElapsedRaces { get; private set; }
        public static bool IsOver { get; private set; }
        public static string NextTrack { get; private set; }

        /// <summary>
        /// Starts a championship: its settings, the AI drivers (cars of its class, or of any class
        /// when it has none) with no points, and the first track.
        /// </summary>
        public static void SetupChampionship(CarClass carClass, int races, int laps, GridPosition grid, bool handicap, int iaNumber, AIDifficulty difficulty)
        {
            CarClass = carClass;
            ChampionshipRaces = races;
            ChampionshipManager.laps = laps;
            ChampionshipManager.grid = grid;
            ChampionshipManager.handicap = handicap;
            drivers.Clear();
            RaceLoader.ResetData();
            RaceLoader.SelectedClass = carClass;
            RaceLoader.AddIA(iaNumber, difficulty);
            foreach (CarSelection selection in RaceLoader.SelectedCars)
                drivers.Add(new ChampionshipPlayerData { Selection = selection });
            RaceLoader.SelectedCars.Clear();
            Restart();
        }

        /// <summary>Everyone back to no points, no race run, and a new first track.</summary>
        internal static void Restart()
        {
            foreach (ChampionshipPlayerData driver in drivers)
                driver.CurrentPoints = 0;
            ElapsedRaces = 0;
            racePrepared = false;
            IsOver = false;
            NextTrack = PickTrack();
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
            RaceLoader.LapNumber = laps;
            RaceLoader.SelectedClass = CarClass;
            RaceLoader.HandicapEnabled = handicap;
            racePrepared = true;
            List<ChampionshipPlayerData> order = new List<ChampionshipPlayerData>(drivers);
            switch (grid)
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
                    order = OrderBy(order, (a, b) => b.CurrentPoints.CompareTo(a.CurrentPoints));
                    break;
                case GridPosition.InvScore:
                    order = OrderBy(order, (a, b) => a.CurrentPoints.CompareTo(b.CurrentPoints));
                    break;
            }
            foreach (ChampionshipPlayerData driver in order)
                RaceLoader.SelectedCars.Add(driver.Selection);
        }

        /// <summary>A stable sort: drivers on equal points keep their order.</summary>
        private static List<ChampionshipPlayerData> OrderBy(List<ChampionshipPlayerData> list, Comparison<ChampionshipPlayerData> comparison)
        {
            List<ChampionshipPlayerData> sorted = new List<ChampionshipPlayerData>();
            foreach (ChampionshipPlayerData driver in list)
            {
                int i = sorted.FindIndex(d => comparison(driver, d) < 0);
                sorted.Insert(i < 0 ? sorted.Count : i, driver);
            }
            return sorted;
        }

        /// <summary>
        /// Scores a race (once): points by finishing place and for the best lap; then picks the
        /// next track, or ends the championship after its last race.
        /// </summary>
        public static void RaceFinished(List<CarSelection> finished, Car bestLapCar)
        {
            if (!racePrepared)
                return;
            racePrepared = false;
            for (int i = 0; i < finished.Count && i < POINTS.Length; i++)
            {
                ChampionshipPlayerData driver = GetData(finished[i]);
                if (driver != null)
                    driver.CurrentPoints += POINTS[i];
            }
            if (bestLapCar != null && GetData(bestLapCar.Selection) != null)
                GetData(bestLapCar.Selection).CurrentPoints += BEST_LAP_POINTS;
            ElapsedRaces++;
            if (ElapsedRaces >= ChampionshipRaces)
                IsOver = true;
            else
                NextTrack = PickTrack();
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
