using System;
using System.Collections.Generic;

namespace LittleRacers.Logic
{
    /// <summary>
    /// A championship, single-player or a multiplayer series: its drivers, points and tracks.
    /// </summary>
    public static class ChampionshipManager
    {
        private const string CHAMPIONSHIP_ISSUE = "Championship: setup, races, points, standings, next track, end";

        public static CarClass CarClass { get; private set; }
        public static int ChampionshipRaces { get; private set; }
        public static int ElapsedRaces { get; private set; }
        public static bool IsOver { get; private set; }
        public static string NextTrack { get; private set; }

        public static void SetupChampionship(CarClass carClass, int races, int laps, GridPosition grid, bool handicap, int iaNumber, AIDifficulty difficulty)
        {
            throw new NotImplementedException(CHAMPIONSHIP_ISSUE);
        }

        public static void SetPlayerSelection(PlayerCarSelection selection)
        {
            throw new NotImplementedException(CHAMPIONSHIP_ISSUE);
        }

        public static void PrepareNextRace()
        {
            throw new NotImplementedException(CHAMPIONSHIP_ISSUE);
        }

        public static void RaceFinished(List<CarSelection> finished, Car bestLapCar)
        {
            throw new NotImplementedException(CHAMPIONSHIP_ISSUE);
        }

        public static ChampionshipPlayerData GetData(CarSelection selection)
        {
            throw new NotImplementedException(CHAMPIONSHIP_ISSUE);
        }
    }
}
