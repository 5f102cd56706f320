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
        public InviteAcceptedEventArgs(SignedInGamer gamer, bool isCurrentSession)
        {
            Gamer = gamer;
            IsCurrentSession = isCurrentSession;
        }

        /// <summary>The profile that accepted.</summary>
        public SignedInGamer Gamer { get; private set; }
        /// <summary>True when that profile is already in the inviting session.</summary>
        public bool IsCurrentSession { get; private set; }
    }
}
