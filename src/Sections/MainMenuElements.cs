/*
 * Identifier strings for the main menu's quick race, multiplayer, start, championship, help and
 * options, exit and purchase buttons. Each value is distinct within this class.
 */
namespace LittleRacers.Sections
{
    static class MainMenuElements
    {
        public const string QuickRaceButton = "QUICK_RACE_BUTTON";
        public const string MultiplayerButton = "MULTIPLAYER_BUTTON";
        public const string StartButton = "START_BUTTON";
        public const string ChampionshipButton = "CHAMPIONSHIP_BUTTON";
        public const string HelpOptionsButton = "HELP_OPTIONS_BUTTON";
        public const string ExitButton = "EXIT_BUTTON";
        public const string PurchaseButton = "PURCHASE_BUTTON";
    }
}
