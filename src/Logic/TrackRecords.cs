using System;
using System.Collections.ObjectModel;

namespace LittleRacers.Logic
{
    /// <summary>
    /// The best laps on a track, per class, kept in the storage container.
    /// </summary>
    public class TrackRecords
    {
        private const string RECORDS_ISSUE = "Records: best laps kept per track and class, and the records screen";

        public string TrackName { get; private set; }

        public static TrackRecords LoadRecords(string trackName)
        {
            throw new NotImplementedException(RECORDS_ISSUE);
        }

        public ReadOnlyCollection<RecordEntry> GetRecords(CarClass carClass)
        {
            throw new NotImplementedException(RECORDS_ISSUE);
        }

        public int BestLap(CarClass carClass)
        {
            throw new NotImplementedException(RECORDS_ISSUE);
        }
    }
}
