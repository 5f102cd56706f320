using Microsoft.Xna.Framework.GamerServices;

namespace LittleRacers
{
    /// <summary>
    /// The game's own presence modes.
    /// </summary>
    static class GamerPresenceIds
    {
        public const GamerPresenceMode InRace = GamerPresenceMode.Level;
        public const GamerPresenceMode SearchingMultiplayerGame = GamerPresenceMode.LookingForGames;
    }
}
