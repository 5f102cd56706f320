/*
 * Identifier strings for the multiplayer host screen: continue and back, plus selectors for player
 * count, laps, races, class, grid and handicap. CONTINUE and BACK are the same values used by
 * other screens.
 */
namespace LittleRacers.Sections
{
    static class MultiplayerHostElements
    {
        public const string ContinueButton = "CONTINUE";
        public const string BackButton = "BACK";
        public const string PlayerNumber = "PLAYER_NUMBER";
        public const string LapNumber = "LAP_NUMBER";
        public const string RaceNumber = "RACE_NUMBER";
        public const string ClassSelect = "CLASS_SELECT";
        public const string GridSelect = "GRID_SELECT";
        public const string HandicapSelect = "HANDICAP_SELECT";
    }
}
