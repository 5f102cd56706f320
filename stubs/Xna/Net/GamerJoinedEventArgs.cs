// Stand-in for XNA's Microsoft.Xna.Framework.Net.GamerJoinedEventArgs.
using System;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// The gamer who joined the session.
    /// </summary>
    public class GamerJoinedEventArgs : EventArgs
    {
        public GamerJoinedEventArgs(NetworkGamer gamer)
        {
            Gamer = gamer;
        }

        public NetworkGamer Gamer { get; private set; }
    }
}
