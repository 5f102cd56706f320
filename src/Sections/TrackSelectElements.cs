/*
 * Identifier strings for the track select screen: the track list, select and back buttons, and
 * selectors for laps, class, IA number and difficulty, and handicap. Several values match those of
 * the championship and host screens.
 */
namespace LittleRacers.Sections
{
    static class TrackSelectElements
    {
        public const string TrackList = "TRACK_LIST";
        public const string SelectButton = "SELECT";
        public const string BackButton = "BACK";
        public const string LapNumber = "LAP_NUMBER";
        public const string ClassSelect = "CLASS_SELECT";
        public const string IANumber = "IA_NUMBER";
        public const string IADifficulty = "IA_DIFFICULTY";
        public const string HandicapSelect = "HANDICAP_SELECT";
    }
}
