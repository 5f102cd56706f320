// Stand-in for XNA's Microsoft.Xna.Framework.Net.InviteAcceptedEventArgs.
using System;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// A local profile accepted an invite to a session.
    /// </summary>
    public class InviteAcceptedEventArgs : EventArgs
    {
        public InviteAcceptedEventArgs(SignedInGamer gamer)
        {
            Gamer = gamer;
        }

        /// <summary>The profile that accepted.</summary>
        public SignedInGamer Gamer { get; private set; }
    }
}
