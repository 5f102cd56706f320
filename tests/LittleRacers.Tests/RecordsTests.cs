/*
 * Checks TrackRecords, the best-lap table loaded by track name, and the records screen that shows
 * it. Lap builds a RecordEntry with a fixed car, so tests only vary name, time and class. Laps
 * given to AddLap are found again by a later LoadRecords, and by a new Play on the same storage
 * folder, so they are kept in storage. CarClass.UNKNOWN lists the laps of every class, each class
 * keeps at most twelve laps, and a file that cannot be parsed loads as an empty table.
 */
using System.IO;
using System.Linq;
using LittleRacers.Logic;
using Microsoft.Xna.Framework;
using Xunit;

namespace LittleRacers.Tests
{
    /// <summary>
    /// Best laps kept per track and class, and the records screen.
    /// </summary>
    public class RecordsTests
    {
        /// <summary>
        /// The colors and pattern are set so a test can see them come back after a save and load
        /// (Red and pattern 2 are checked below).
        /// </summary>
        private static RecordEntry Lap(string name, int time, CarClass carClass)
        {
            DummyCarSelection car = new DummyCarSelection();
            car.CarName = "Hornet";
            car.PrimaryColor = Color.Red;
            car.SecondaryColor = Color.Blue;
            car.Pattern = 2;
            return new RecordEntry { ProfileName = name, LapTime = time, Car = car, Class = carClass };
        }

        [Fact]
        public void ARaceLapIsKeptInTheTracksRecordsAlsoAfterANewStart()
        {
            // Declared outside the inner block so the lap time can be compared after the first
            // game is disposed.
            int best;
            using (Play play = new Play().ToMainMenu())
            {
                RaceTests.SetUpRace(play, "QUICK_RACE_BUTTON");
                PlayerCar player = play.Race.Cars.OfType<PlayerCar>().Single();
                play.DriveUntil("ScoringSection");
                best = player.RaceData.BestLap.Time;
                // Finishing a race stores the player's best lap under the profile name and the
                // car's class without any other step.
                RecordEntry record = TrackRecords.LoadRecords("Canyon").GetRecords(player.Attributes.Class).Single();
                Assert.Equal(best, record.LapTime);
                Assert.Equal("PLAYER 1", record.ProfileName);
                // Disposing the first game and starting a new Play on the same storage path shows
                // that the lap was written out, not only held in memory.
                play.Game.Dispose();
                using (Play again = new Play(play.Storage).ToMainMenu())
                {
                    TrackRecords records = TrackRecords.LoadRecords("Canyon");
                    Assert.Equal(best, records.BestLap(player.Attributes.Class));
                    // UNKNOWN returns the laps of all classes; only the one race lap is there.
                    Assert.Equal(player.Selection.CarName, records.GetRecords(CarClass.UNKNOWN).Single().Car.CarName);
                }
            }
        }

        [Fact]
        public void TheRecordsScreenShowsATracksTableByClass()
        {
            using (Play play = new Play().ToMainMenu())
            {
                TrackRecords harbour = TrackRecords.LoadRecords("Harbour");
                // Times are in milliseconds, so 29007 shows as "29:007".
                harbour.AddLap(Lap("Ann", 31250, CarClass.Heavy));
                harbour.AddLap(Lap("Bob", 29007, CarClass.Formula));
                harbour.AddLap(Lap("Cid", 33100, CarClass.Heavy));
                play.Press("HELP_OPTIONS_BUTTON");
                play.Press("RECORDS_BUTTON");
                play.Until("RecordsSection");
                play.Choose("TRACK_SELECTOR", "TRACK: < Harbour >");
                // Rows are sorted fastest first and numbered from 1, each name followed by its
                // time.
                Assert.Equal(new[] { "1: Bob", "29:007", "2: Ann", "31:250", "3: Cid", "33:100" },
                    play.Texts.SkipWhile(t => t != "1: Bob").Take(6));
                play.Choose("CLASS_SELECTOR", "CLASS: < Heavy >");
                // With the Heavy filter only the two heavy laps remain, numbered again from 1.
                Assert.Equal(new[] { "1: Ann", "31:250", "2: Cid", "33:100" }, play.Texts.SkipWhile(t => t != "1: Ann").Take(4));
                Assert.DoesNotContain("1: Bob", play.Texts);
                play.Choose("TRACK_SELECTOR", "TRACK: < Oval");
                // Oval has no laps in this test's storage, so no numbered rows are shown.
                Assert.DoesNotContain(play.Texts, t => t.StartsWith("1: "));
                play.Type("b");
                play.Until("HelpOptionsSection");
            }
        }

        [Fact]
        public void OnlyTheTwelveFastestOfEachClassAreKept()
        {
            using (Play play = new Play().ToMainMenu())
            {
                TrackRecords records = TrackRecords.LoadRecords("Oval");
                // An empty class gives int.MaxValue as its best lap.
                Assert.Equal(int.MaxValue, records.BestLap(CarClass.Light));
                for (int i = 0; i < 12; i++)
                    Assert.True(records.AddLap(Lap("P" + i, 20000 + i * 100, CarClass.Light)));
                // With twelve Light laps kept, 30000 is slower than all of them and AddLap returns
                // false.
                Assert.False(records.AddLap(Lap("Slow", 30000, CarClass.Light)));
                // 19000 gets in and pushes out the slowest, P11 at 21100.
                Assert.True(records.AddLap(Lap("Fast", 19000, CarClass.Light)));
                // Formula is counted apart from Light, so even 40000 gets in.
                Assert.True(records.AddLap(Lap("Other", 40000, CarClass.Formula)));

                TrackRecords read = TrackRecords.LoadRecords("Oval");
                Assert.Equal(12, read.GetRecords(CarClass.Light).Count);
                Assert.Equal(19000, read.BestLap(CarClass.Light));
                Assert.DoesNotContain(read.GetRecords(CarClass.Light), e => e.ProfileName == "P11");
                // Twelve Light laps plus one Formula lap make 13, sorted so that the 40000 lap
                // comes last.
                Assert.Equal(13, read.GetRecords(CarClass.UNKNOWN).Count);
                Assert.Equal(40000, read.GetRecords(CarClass.UNKNOWN).Last().LapTime);
                // Index 0 holds the fastest lap, and its car's colors and pattern are still as
                // saved.
                RecordEntry fast = read.GetRecords(CarClass.Light)[0];
                Assert.Equal(Color.Red, fast.Car.PrimaryColor);
                Assert.Equal(2, fast.Car.Pattern);
            }
        }

        [Fact]
        public void AnUnreadableRecordsFileGivesAnEmptyTable()
        {
            using (Play play = new Play().ToMainMenu())
            {
                string folder = Path.Combine(play.Storage, "LittleRacers");
                // The file lies at <storage>/LittleRacers/Records_<track>.xml; this one breaks off
                // mid-element, and loading it still returns a table.
                File.WriteAllText(Path.Combine(folder, "Records_Oval.xml"), "<Records><Record name=");
                Assert.Empty(TrackRecords.LoadRecords("Oval").GetRecords(CarClass.UNKNOWN));
            }
        }
    }
}
