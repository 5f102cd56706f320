// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.SignedInEventArgs: the argument of
// the sign-in event.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The profile that signed in.
    /// </summary>
    public class SignedInEventArgs : EventArgs
    {
        public SignedInEventArgs(SignedInGamer gamer)
        {
            Gamer = gamer;
        }

        public SignedInGamer Gamer { get; private set; }
    }
}
