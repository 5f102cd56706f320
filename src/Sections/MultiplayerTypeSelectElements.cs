/*
 * Identifier strings for choosing Xbox LIVE or System Link play, plus back.
 */
namespace LittleRacers.Sections
{
    static class MultiplayerTypeSelectElements
    {
        public const string BackButton = "BACK_BUTTON";
        public const string XboxLiveButton = "XBOX_LIVE_BUTTON";
        public const string SystemLinkButton = "SYSTEM_LINK_BUTTON";

    }
}
