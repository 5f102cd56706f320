// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.GamerPresenceMode: the names the game
// sets. The presence is held, not shown, so the numbers carry no meaning here.

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// Presence modes.
    /// </summary>
    public enum GamerPresenceMode
    {
        AtMenu,
        ConfiguringSettings,
        GameOver,
        Level,
        LookingForGames,
        Multiplayer,
        SettingUpMatch,
        Stage,
        StartingGame,
        TutorialMode,
        WastingTime,
        WatchingCredits,
    }
}
