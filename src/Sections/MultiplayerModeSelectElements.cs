/*
 * Identifier strings for the multiplayer mode screen: back, a host button with public and private
 * variants, find, and quick join.
 */
namespace LittleRacers.Sections
{
    static class MultiplayerModeSelectElements
    {
        public const string BackButton = "BACK_BUTTON";
        public const string HostButton = "HOST_BUTTON";
        public const string HostPublicButton = "HOST_PUBLIC_BUTTON";
        public const string HostPrivateButton = "HOST_PRIVATE_BUTTON";
        public const string FindButton = "FIND_BUTTON";
        public const string QuickjoinButton = "QUICKJOIN_BUTTON";
    }
}
