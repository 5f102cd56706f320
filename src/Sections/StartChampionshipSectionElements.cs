/*
 * Identifier strings for the championship setup screen: continue and back, plus selectors for
 * laps, races, class, grid, handicap, and IA number and difficulty. All but the two IA values also
 * appear in MultiplayerHostElements.
 */
namespace LittleRacers.Sections
{
    static class StartChampionshipSectionElements
    {
        public const string ContinueButton = "CONTINUE";
        public const string BackButton = "BACK";
        public const string LapNumber = "LAP_NUMBER";
        public const string RaceNumber = "RACE_NUMBER";
        public const string ClassSelect = "CLASS_SELECT";
        public const string GridSelect = "GRID_SELECT";
        public const string HandicapSelect = "HANDICAP_SELECT";
        public const string IANumber = "IA_NUMBER";
        public const string IADifficulty = "IA_DIFFICULTY";
    }
}
