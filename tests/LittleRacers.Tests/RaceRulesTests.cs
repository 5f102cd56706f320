/*
 * Checks the race rules on a running race instead of through the menus. StartRace fills RaceLoader
 * for a quick race on the Oval, asks the game for the loading state, and waits until a new race is
 * racing. MoveTo then puts a car at an exact distance along the racing line with no speed and runs
 * one frame. Together they let lap counting, positions, the finish timer, the handicap and the
 * return to the road be checked at chosen points.
 */
using System.Collections.Generic;
using System.Linq;
using LittleRacers.Logic;
using Microsoft.Xna.Framework;
using Xunit;

namespace LittleRacers.Tests
{
    /// <summary>
    /// The rules a race rests on: laps, positions, the finish and the handicap.
    /// </summary>
    public class RaceRulesTests
    {
        /// <summary>Loads a quick race on the Oval as the loading screen does, and starts it.</summary>
        private static Race StartRace(Play play, int laps, int opponents, bool handicap)
        {
            RaceLoader.GameMode = GameMode.QuickRace;
            RaceLoader.PlayerIndices = new List<PlayerIndex> { PlayerIndex.One };
            // ResetData runs after the player indices are set and before the AI and car selections
            // are added.
            RaceLoader.ResetData();
            RaceLoader.SelectedTrack = "Oval";
            RaceLoader.LapNumber = laps;
            RaceLoader.SelectedClass = CarClass.Light;
            RaceLoader.HandicapEnabled = handicap;
            RaceLoader.AddIA(opponents, AIDifficulty.EASIEST);
            RaceLoader.SelectedCars.Add(new PlayerCarSelection(PlayerIndex.One) { CarName = "Hornet" });
            // The previous race is kept so that the wait ends only on a newly loaded race and not
            // on the one still showing. Each wait is capped at 600 frames, which is ten seconds at
            // 60 frames per second.
            Race previous = play.Race;
            play.Game.NextGameSectionId = (int)GameState.Loading;
            for (int i = 0; i < 600 && (play.Race == null || play.Race == previous); i++)
                play.Frames(1);
            Race race = play.Race;
            for (int i = 0; i < 600 && race.RaceState != RaceState.Racing; i++)
                play.Frames(1);
            return race;
        }

        /// <summary>Puts the car at that distance along the racing line and runs a frame.</summary>
        private static void MoveTo(Play play, Car car, float progress)
        {
            // Moving the physics body and zeroing its velocity keeps the car from drifting away
            // from the point before the frame is checked.
            car.Body.Position = car.Race.Track.PointAt(progress);
            car.Body.LinearVelocity = Vector2.Zero;
            play.Frames(1);
        }

        [Fact]
        public void OnlyNewForwardCrossingsOfTheLineCountAsLaps()
        {
            using (Play play = new Play().ToMainMenu())
            {
                Race race = StartRace(play, 2, 0, false);
                Car car = race.Cars.Single();
                float length = race.Track.Length;
                // Before the first crossing the lap count is -1, and crossing the line forward
                // starts lap 0.
                Assert.Equal(-1, car.RaceData.ElapsedLaps);
                MoveTo(play, car, 10);
                Assert.Equal(0, car.RaceData.ElapsedLaps);
                Assert.NotNull(car.RaceData.CurrentLap);
                // Backing over the line and crossing it again counts no lap and records no
                // finished lap.
                MoveTo(play, car, -10);
                MoveTo(play, car, 10);
                Assert.Equal(0, car.RaceData.ElapsedLaps);
                Assert.Null(car.RaceData.LastLap);
                // Thirty frames at 60 per second take about 500 ms, which is why the finished lap
                // time falls between 500 and 700. After the lap, the new current lap's time is
                // below 100.
                play.Frames(30);
                foreach (float progress in new[] { length / 3, 2 * length / 3, length - 10, length + 10 })
                    MoveTo(play, car, progress);
                Assert.Equal(1, car.RaceData.ElapsedLaps);
                Assert.NotNull(car.RaceData.LastLap);
                Assert.Same(car.RaceData.LastLap, car.RaceData.BestLap);
                Assert.InRange(car.RaceData.LastLap.Time, 500, 700);
                Assert.Equal(0, car.RaceData.CurrentLap.Time / 100);
            }
        }

        [Fact]
        public void TheLeaderFinishesThenTimeRunsOutForTheOthersInRaceOrder()
        {
            using (Play play = new Play().ToMainMenu())
            {
                Race race = StartRace(play, 1, 2, false);
                Car player = race.Cars.OfType<PlayerCar>().Single();
                float length = race.Track.Length;
                // After one trip round, the player is first both in race position and in
                // SortedCars.
                foreach (float progress in new[] { 10, length / 3, 2 * length / 3, length - 10 })
                    MoveTo(play, player, progress);
                Assert.Equal(0, player.RaceData.RacePosition);
                Assert.Same(player, race.SortedCars[0]);
                // Crossing the line on the last lap finishes the player and starts the finish
                // countdown, which has only just begun.
                MoveTo(play, player, length + 10);
                Assert.True(player.RaceData.Finished);
                Assert.Equal(RaceState.LastLapFinished, race.RaceState);
                Assert.InRange(race.FinishTimeLeft, Race.FINISH_TIME - 50, Race.FINISH_TIME);
                Assert.Equal(new[] { player }, race.FinishedCars);

                Car[] others = race.SortedCars.Skip(1).ToArray();
                // Running FINISH_TIME worth of frames plus five ends the race. The others finish
                // in the order they held, with final positions 0 to 2.
                play.Frames((int)(Race.FINISH_TIME * 60 / 1000) + 5);
                Assert.Equal(RaceState.Finished, race.RaceState);
                Assert.Equal(new[] { player }.Concat(others), race.FinishedCars);
                Assert.Equal(race.FinishedCars.Select(c => c.Selection), race.FinishedCarSelections);
                Assert.Same(player, race.BestLapCar);
                Assert.Equal(new[] { 0, 1, 2 }, race.FinishedCars.Select(c => c.RaceData.FinalPosition));
            }
        }

        [Fact]
        public void WithHandicapTheCarsBehindGetMoreTopSpeed()
        {
            using (Play play = new Play().ToMainMenu())
            {
                Race race = StartRace(play, 3, 1, true);
                Car player = race.Cars.OfType<PlayerCar>().Single();
                Car other = race.Cars.Single(c => c != player);
                MoveTo(play, player, 10);
                MoveTo(play, player, race.Track.Length / 2);
                // The player leads halfway round. With handicap on, the leader keeps a factor of 1
                // and the car behind gets more than 1.05.
                Assert.Equal(1f, race.TopSpeedFactor(player));
                Assert.True(race.TopSpeedFactor(other) > 1.05f);

                race = StartRace(play, 3, 1, false);
                player = race.Cars.OfType<PlayerCar>().Single();
                other = race.Cars.Single(c => c != player);
                MoveTo(play, player, 10);
                MoveTo(play, player, race.Track.Length / 2);
                // Without handicap, the car behind also stays at a factor of 1.
                Assert.Equal(1f, race.TopSpeedFactor(other));
            }
        }

        [Fact]
        public void ACarLostOffTheRoadIsPutBackOnIt()
        {
            using (Play play = new Play().ToMainMenu())
            {
                Race race = StartRace(play, 2, 0, false);
                Car car = race.Cars.Single();
                MoveTo(play, car, 200);
                // The car is moved to (640, 360). Within 150 frames it is back within 5 units of
                // the line, restored within the last second, and not yet accepting car collisions.
                car.Body.Position = new Vector2(640, 360);
                play.Frames(150);
                Assert.True(race.Track.DistanceFromLine(car.Position) < 5);
                Assert.InRange(Barrage.Global.Timer.DefaultTimer.TotalTime - car.LastRestoreTime, 0, 1000);
                Assert.False(car.AcceptCarCollisions);
            }
        }
    }
}
