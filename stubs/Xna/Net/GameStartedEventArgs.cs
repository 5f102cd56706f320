// Stand-in for XNA's Microsoft.Xna.Framework.Net.GameStartedEventArgs.
using System;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// The host started a game.
    /// </summary>
    public class GameStartedEventArgs : EventArgs
    {
    }
}
