/*
 * Identifier string for the championship scoring screen's continue button.
 */
namespace LittleRacers.Sections
{
    static class ChampionshipScoringSectionElements
    {
        public const string ContinueButton = "CONTINUE_BUTTON";
    }
}
