// Stand-in for XNA's Microsoft.Xna.Framework.Net.GamerLeftEventArgs.
using System;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// The gamer who left the session.
    /// </summary>
    public class GamerLeftEventArgs : EventArgs
    {
        public GamerLeftEventArgs(NetworkGamer gamer)
        {
            Gamer = gamer;
        }

        public NetworkGamer Gamer { get; private set; }
    }
}
