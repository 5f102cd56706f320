// Stand-in for XNA's Microsoft.Xna.Framework.Net.GameEndedEventArgs.
using System;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// The host ended the game; the session is back in the lobby.
    /// </summary>
    public class GameEndedEventArgs : EventArgs
    {
    }
}
