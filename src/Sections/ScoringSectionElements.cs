/*
 * Identifier strings for the scoring screen's continue and restart buttons.
 */
namespace LittleRacers.Sections
{
    static class ScoringSectionElements
    {
        public const string ContinueButton = "CONTINUE_BUTTON";
        public const string RestartButton = "RESTART_BUTTON";
    }
}
