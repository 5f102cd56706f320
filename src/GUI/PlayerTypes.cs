/*
 * Categories of players: all, signed in, LIVE enabled, or invited.
 */
namespace LittleRacers.GUI
{
    public enum PlayerTypes
    {
        All,
        SignedIn,
        LiveEnabled,
        Invited
    }
}
