/*
 * Identifier strings for the settings menu's language selector, music and audio volume controls,
 * and back button.
 */
namespace LittleRacers.Sections
{
    static class SettingsMenuElements
    {
        public const string LanguageSelector = "LANGUAGE";
        public const string MusicVolume = "MUSIC_VOLUME";
        public const string AudioVolume = "AUDIO_VOLUME";
        public const string BackButton = "BACK_BUTTON";
    }
}
