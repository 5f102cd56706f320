// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.GamerPresenceMode: the names the game
// uses, with XNA's numbers where XNA has the name (so the game's numeric casts keep their
// meaning), and numbers from 100 up for the names only this game uses.

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// Presence modes.
    /// </summary>
    public enum GamerPresenceMode
    {
        Multiplayer = 2,
        Stage = 8,
        Level = 9,
        TutorialMode = 21,
        WastingTime = 38,
        LookingForGames = 41,
        SettingUpMatch = 44,
        AtMenu = 46,
        GameOver = 49,
        WatchingCredits = 56,

        // Not XNA names: the game's own.
        HowToPlay = 100,
        Options = 101,
        Loading = 102,
        InGameMenu = 103,
        Multiplayer_JoiningMatch = 104,
        Help_BasicActions = 105,
    }
}
