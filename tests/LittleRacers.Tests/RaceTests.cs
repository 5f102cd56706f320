/*
 * Drives the game from its main menu through a Play helper: it presses buttons, types inputs,
 * picks list values and runs frames until a named section is up, then checks the Race object,
 * RaceLoader.GameMode and the texts on screen. SetUpRace is the shared path to a one-lap race
 * against one opponent on the first track, and RecordsTests uses it too. Each test opens its own
 * Play at the main menu and disposes it at the end. The sign-out test reads RaceLoader's private
 * static "sync" object by reflection and holds its lock, so the loader is still at work when the
 * sign-out comes.
 */
using System;
using System.Linq;
using System.Reflection;
using Barrage.Global;
using Barrage.Input;
using LittleRacers.Logic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace LittleRacers.Tests
{
    /// <summary>
    /// Races, played from the main menu.
    /// </summary>
    public class RaceTests
    {
        /// <summary>
        /// From the main menu through the player, track and car screens to the race (or to the
        /// first frame of the screen given).
        /// </summary>
        internal static void SetUpRace(Play play, string button, string until = "RaceSection")
        {
            // The same player, track and car screens follow both QUICK_RACE_BUTTON and
            // START_BUTTON, so only the first press differs between callers.
            play.Press(button);
            play.Until("PlayerSelectSection");
            play.Type("a");
            play.Until("TrackSelectSection");
            // The first track, one lap, one easiest opponent.
            play.Choose("TRACK_LIST", "TRACK: < Canyon >");
            // Each Choose names a selector and the text it must end on, so a change in list order
            // or wording on these screens breaks every race test.
            play.Choose("LAP_NUMBER", "LAPS: 1 >");
            play.Choose("IA_NUMBER", "OPPONENTS: < 1 >");
            play.Choose("IA_DIFFICULTY", "DIFFICULTY: VERY EASY >");
            play.Press("SELECT");
            play.Until("CarSelectSection");
            // The "a" is only queued, so it is taken in by the frames Until runs; with until set
            // to "LoadingSection" the call returns once loading starts, before play.Race is the
            // new race.
            Commands.Enqueue("a");
            play.Until(until);
        }

        [Fact]
        public void QuickRaceIsRacedScoredAndRestarted()
        {
            using (Play play = new Play().ToMainMenu())
            {
                SetUpRace(play, "QUICK_RACE_BUTTON");
                Race race = play.Race;
                Assert.Equal(GameMode.QuickRace, RaceLoader.GameMode);
                // Two cars: the player's and the single opponent picked in SetUpRace.
                Assert.Equal(2, race.Cars.Count);
                Assert.Single(race.Cars.OfType<PlayerCar>());
                Assert.Single(race.GhostCars);
                play.Frames(30);
                // Half a second into the countdown, a "5" is among the texts drawn.
                Assert.Contains("5", play.Texts);
                // The race clock keeps step with the game clock: 60 frames are a second.
                long left = race.CountdownTimeLeft;
                play.Frames(60);
                // At 60 frames a second each frame is about 16.67 ms, so 60 frames give about 1000
                // ms; the margin of one either way allows for rounding in the per-frame step.
                Assert.InRange(left - race.CountdownTimeLeft, 999, 1001);
                play.DriveUntil("ScoringSection");
                Assert.Equal(RaceState.Finished, race.RaceState);
                PlayerCar player = race.Cars.OfType<PlayerCar>().Single();
                Assert.True(player.RaceData.Finished);
                // Finished before the other car, it has braked to a stop, not reversed.
                Assert.False(player.Reverse);
                Assert.True(player.RelativeSpeed < 0.01f);
                Assert.NotNull(player.RaceData.BestLap);
                // FinalPosition counts from zero, so a winner at position 0 is shown as "1: PLAYER
                // 1".
                Assert.Contains((player.RaceData.FinalPosition + 1) + ": PLAYER 1", play.Texts);
                // Seconds take two digits and milliseconds three, so a lap of 29 s 7 ms reads
                // "29:007", the same form the records screen uses.
                Assert.Contains(string.Format("{0:D2}:{1:D3}", player.RaceData.BestLap.Seconds, player.RaceData.BestLap.Milliseconds), play.Texts);

                play.Press("RESTART_BUTTON");
                play.Until("RaceSection");
                // A restart builds a new Race object, but it keeps the track and the cars'
                // selections in the same order.
                Assert.NotSame(race, play.Race);
                Assert.Equal(race.Track.Name, play.Race.Track.Name);
                Assert.Equal(race.Cars.Select(c => c.Selection), play.Race.Cars.Select(c => c.Selection));
                play.DriveUntil("ScoringSection");
                play.Press("CONTINUE_BUTTON");
                play.Until("MainMenuSection");
            }
        }

        [Fact]
        public void StartRaceIsSetUpOnTheTrackScreenAndRaced()
        {
            using (Play play = new Play().ToMainMenu())
            {
                SetUpRace(play, "START_BUTTON");
                // START_BUTTON sets its own game mode, while the track is still the first one
                // chosen in SetUpRace.
                Assert.Equal(GameMode.RaceStart, RaceLoader.GameMode);
                Assert.Equal("Canyon", play.Race.Track.Name);
                play.DriveUntil("ScoringSection");
                play.Press("CONTINUE_BUTTON");
                play.Until("MainMenuSection");
            }
        }

        [Fact]
        public void SignOutInARaceOrWhileLoadingReturnsToTheMainMenu()
        {
            using (Play play = new Play().ToMainMenu())
            {
                // A profile is signed in first so that SimulateSignOut has a gamer to sign out; it
                // returns true here.
                Guide.ShowSignIn(1, false);
                SetUpRace(play, "QUICK_RACE_BUTTON");
                Assert.True(Guide.SimulateSignOut(PlayerIndex.One));
                play.Until("MainMenuSection");

                // The loader waits for the cars data held here, so it is still at work when the
                // sign-out comes.
                object carsDataLock = typeof(RaceLoader).GetField("sync", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                Guide.ShowSignIn(1, false);
                lock (carsDataLock)
                {
                    // While the lock is held, SetUpRace stops at the loading screen and the
                    // sign-out comes in there.
                    SetUpRace(play, "QUICK_RACE_BUTTON", "LoadingSection");
                    Assert.True(Guide.SimulateSignOut(PlayerIndex.One));
                }
                // Once the lock is released the loader can finish, and the game must still land on
                // the main menu.
                play.Until("MainMenuSection");
                // A third setup after both sign-outs must still reach a race that is in its
                // countdown a second later.
                SetUpRace(play, "QUICK_RACE_BUTTON");
                play.Frames(60);
                Assert.Equal(RaceState.Countdown, play.Race.RaceState);
            }
        }

        [Fact]
        public void StartPausesAndResumesAndBackOrEscapeLeaves()
        {
            using (Play play = new Play().ToMainMenu())
            {
                SetUpRace(play, "QUICK_RACE_BUTTON");
                Race race = play.Race;
                play.Frames(60);
                Assert.Equal(RaceState.Countdown, race.RaceState);
                play.Type("start");
                Assert.Equal(RaceState.Paused, race.RaceState);
                long left = race.CountdownTimeLeft;
                Assert.Contains("RESUME", play.Texts);
                play.Frames(120);
                // The countdown stays frozen through 120 paused frames.
                Assert.Equal(left, race.CountdownTimeLeft);
                play.Type("start");
                Assert.Equal(RaceState.Countdown, race.RaceState);
                Assert.DoesNotContain("RESUME", play.Texts);
                // "back" on its own does not leave an unpaused race; only "start" followed by
                // "back" leads out.
                play.Type("back");
                Assert.Equal("RaceSection", play.Section);
                play.Type("start", "back");
                play.Until("MainMenuSection");

                SetUpRace(play, "QUICK_RACE_BUTTON");
                // Escape leaves the race without going through the pause menu.
                play.Type("key Escape");
                play.Until("MainMenuSection");
            }
        }

        [Fact]
        public void AttractModeStartsWhenIdleAndReturnsToTheMenu()
        {
            using (Play play = new Play().ToMainMenu())
            {
                // With no input the main menu starts attract mode after a while, and the larger
                // second argument to Until allows for that wait.
                play.Until("RaceSection", 60000);
                Assert.Equal(GameMode.Attract, RaceLoader.GameMode);
                Race race = play.Race;
                // The attract race has twelve cars and none of them is a player's car.
                Assert.Equal(12, race.Cars.Count);
                Assert.DoesNotContain(race.Cars, c => c is PlayerCar);
                play.Until("MainMenuSection", 180000);
                // Attract mode goes back to the menu only after every car has finished, the first
                // finisher having done TargetLaps laps.
                Assert.Equal(race.Cars.Count, race.FinishedCars.Count());
                Assert.True(race.FinishedCars.First().RaceData.ElapsedLaps == race.TargetLaps);

                play.Until("RaceSection", 60000);
                play.Frames(60);
                // An input during the attract race ends it early and brings back the menu.
                play.Type("y");
                play.Until("MainMenuSection");
            }
        }
    }
}
