// Stand-in for XNA's Microsoft.Xna.Framework.Net.NetworkSessionState.

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// Where a session is: in the lobby, playing a game, or ended.
    /// </summary>
    public enum NetworkSessionState
    {
        Lobby,
        Playing,
        Ended,
    }
}
