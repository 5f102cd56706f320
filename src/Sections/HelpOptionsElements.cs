namespace LittleRacers.Sections
{
    /// <summary>
    /// Identifier strings for the help and options menu's back, settings, how-to-play, records,
    /// tips and credits buttons.
    /// </summary>
    static class HelpOptionsElements
    {
        public const string BackButton = "BACK_BUTTON";
        public const string SettingsButton = "SETTINGS_BUTTON";
        public const string HowToPlayButton = "HOW_TO_PLAY_BUTTON";
        public const string RecordsButton = "RECORDS_BUTTON";
        public const string TipsButton = "TIPS_BUTTON";
        public const string CreditsButton = "CREDITS_BUTTON";
    }
}
