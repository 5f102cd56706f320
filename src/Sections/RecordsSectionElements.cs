/*
 * Identifier strings for the records screen's track and class selectors and its back button.
 */
namespace LittleRacers.Sections
{
    static class RecordsSectionElements
    {
        public const string TrackSelector = "TRACK_SELECTOR";
        public const string ClassSelector = "CLASS_SELECTOR";
        public const string BackButton = "BACK_BUTTON";
    }
}
