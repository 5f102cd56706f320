/*
 * Drives a championship two ways: through the menus with the Play helper from the main menu, and
 * by calling ChampionshipManager directly. The direct tests call SetupChampionship, then
 * SetPlayerSelection where a player races, then PrepareNextRace and RaceFinished for each race,
 * reading the grid and track from RaceLoader. ChampionshipManager and RaceLoader are static, so
 * each test first sets up a new championship.
 */
using System.Collections.Generic;
using System.Linq;
using LittleRacers.Logic;
using Microsoft.Xna.Framework;
using Xunit;

namespace LittleRacers.Tests
{
    /// <summary>
    /// The championship: setup, races, points, standings, next track and end.
    /// </summary>
    public class ChampionshipTests
    {
        /// <summary>From the main menu to the car screen of a two-race, one-lap championship.</summary>
        private static void SetUpChampionship(Play play)
        {
            // Sets a two-race, one-lap championship in the Light class with one opponent at very
            // easy, gridded by points.
            play.Press("CHAMPIONSHIP_BUTTON");
            play.Until("PlayerSelectSection");
            play.Type("a");
            play.Until("StartChampionshipSection");
            play.Choose("RACE_NUMBER", "RACES: < 2 >");
            play.Choose("LAP_NUMBER", "LAPS: 1 >");
            play.Choose("CLASS_SELECT", "CLASS: < Light >");
            play.Choose("IA_NUMBER", "OPPONENTS: < 1 >");
            play.Choose("IA_DIFFICULTY", "DIFFICULTY: VERY EASY >");
            play.Choose("GRID_SELECT", "GRID: < BY POINTS >");
            play.Press("CONTINUE");
            play.Until("CarSelectSection");
        }

        [Fact]
        public void AChampionshipIsRacedToTheFinalStandings()
        {
            using (Play play = new Play().ToMainMenu())
            {
                SetUpChampionship(play);
                Assert.Contains("CLASS Light", play.Texts);
                // On the car screen, "a" accepts the car and starts the first race.
                play.Type("a");
                play.Until("RaceSection");
                Race first = play.Race;
                Assert.Equal(GameMode.Championship, RaceLoader.GameMode);
                Assert.Equal(ChampionshipManager.NextTrack, first.Track.Name);
                Assert.All(first.Cars, c => Assert.Equal(CarClass.Light, c.Attributes.Class));
                play.DriveUntil("ChampionshipScoringSection");
                Car player = first.Cars.OfType<PlayerCar>().Single();
                int points = ChampionshipManager.GetData(player.Selection).CurrentPoints;
                // With two cars the winner gets 10 plus 1 for the best lap, so 11; second place
                // gets 8. The check assumes the winner also set the best lap.
                Assert.Equal(player.RaceData.FinalPosition == 0 ? 10 + 1 : 8, points);
                Assert.Contains(play.Texts, t => t.Contains("PLAYER 1"));
                Assert.Contains(points.ToString(), play.Texts);
                Assert.Equal(1, ChampionshipManager.ElapsedRaces);
                Assert.False(ChampionshipManager.IsOver);
                // After race one the screen shows the next race as 2/2; after the last race that
                // text is gone.
                Assert.Contains(play.Texts, t => t.Contains("2/2"));

                play.Press("CONTINUE_BUTTON");
                play.Until("RaceSection");
                Race second = play.Race;
                Assert.Equal(ChampionshipManager.NextTrack, second.Track.Name);
                // The second race reuses the player's selection object, which keys the points.
                Assert.Same(player.Selection, second.Cars.OfType<PlayerCar>().Single().Selection);
                // By points: the leader starts first.
                Assert.Equal(points >= 10, second.Cars[0] is PlayerCar);
                play.DriveUntil("ChampionshipScoringSection");
                Assert.True(ChampionshipManager.IsOver);
                Assert.True(ChampionshipManager.GetData(player.Selection).CurrentPoints > points);
                Assert.DoesNotContain(play.Texts, t => t.Contains("2/2"));
                play.Press("CONTINUE_BUTTON");
                play.Until("MainMenuSection");
            }
        }

        [Fact]
        public void BackFromTheCarScreenReturnsToTheSetup()
        {
            using (Play play = new Play().ToMainMenu())
            {
                SetUpChampionship(play);
                // Back from the car screen keeps the chosen settings, checked through the race
                // count.
                play.Type("back");
                play.Until("StartChampionshipSection");
                Assert.Contains("RACES: < 2 >", play.Texts);
            }
        }
    
        [Fact]
        public void PointsGoByPlaceWithOneForTheBestLapAndEachRaceCountsOnce()
        {
            using (Play play = new Play().ToMainMenu())
            {
                // Light class, 2 races, 1 lap, grid by points, 9 opponents at easy.
                ChampionshipManager.SetupChampionship(CarClass.Light, 2, 1, GridPosition.Score, false, 9, AIDifficulty.EASY);
                PlayerCarSelection player = new PlayerCarSelection(PlayerIndex.One) { CarName = "Hornet" };
                ChampionshipManager.SetPlayerSelection(player);
                ChampionshipManager.PrepareNextRace();
                // Ten cars: the nine opponents plus the player.
                Assert.Equal(10, RaceLoader.SelectedCars.Count);
                Assert.Equal(CarClass.Light, RaceLoader.SelectedClass);
                Assert.Equal(ChampionshipManager.NextTrack, RaceLoader.SelectedTrack);

                // The player finishes last; the AI in grid order take the places before.
                List<CarSelection> order = RaceLoader.SelectedCars.Where(c => c != player).Concat(new[] { player }).ToList();
                Car bestLap = new Car(player);
                // The same result is reported twice; the second call must not add points again.
                ChampionshipManager.RaceFinished(order, bestLap);
                ChampionshipManager.RaceFinished(order, bestLap);
                // Places one to eight get 10, 8, 6, 5, 4, 3, 2, 1; ninth gets 0; the player, last,
                // gets 1 for the best lap.
                Assert.Equal(new[] { 10, 8, 6, 5, 4, 3, 2, 1, 0, 1 }, order.Select(c => ChampionshipManager.GetData(c).CurrentPoints));
                Assert.False(ChampionshipManager.IsOver);

                // A new car for the same pad keeps the points; by points, the fewest start last.
                PlayerCarSelection again = new PlayerCarSelection(PlayerIndex.One) { CarName = "Pixie" };
                // A new selection for PlayerIndex.One takes over the old one's points.
                ChampionshipManager.SetPlayerSelection(again);
                Assert.Equal(1, ChampionshipManager.GetData(again).CurrentPoints);
                ChampionshipManager.PrepareNextRace();
                // By points the first eight keep their order. The player, with 1 point, starts
                // ninth, ahead of order[8] with 0.
                Assert.Equal(order.Take(8), RaceLoader.SelectedCars.Take(8));
                Assert.Same(order[8], RaceLoader.SelectedCars[9]);
                // No best lap is given here, and this second race ends the championship.
                ChampionshipManager.RaceFinished(RaceLoader.SelectedCars.ToList(), null);
                Assert.True(ChampionshipManager.IsOver);
                Assert.Equal(2, ChampionshipManager.ElapsedRaces);
            }
        }

        [Fact]
        public void ByInversePointsTheLeaderStartsLast()
        {
            using (Play play = new Play().ToMainMenu())
            {
                // Three races, so the championship is not over after one.
                ChampionshipManager.SetupChampionship(CarClass.UNKNOWN, 3, 1, GridPosition.InvScore, false, 3, AIDifficulty.EASY);
                ChampionshipManager.PrepareNextRace();
                List<CarSelection> order = RaceLoader.SelectedCars.ToList();
                ChampionshipManager.RaceFinished(order, null);
                ChampionshipManager.PrepareNextRace();
                // After race one the points fall along the first grid's finishing order, so by
                // inverse points the grid is that order reversed.
                Assert.Equal(Enumerable.Reverse(order), RaceLoader.SelectedCars);
            }
        }
    }
}
