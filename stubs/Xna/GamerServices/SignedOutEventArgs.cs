// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.SignedOutEventArgs: the argument of
// the sign-out event.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The profile that signed out.
    /// </summary>
    public class SignedOutEventArgs : EventArgs
    {
        public SignedOutEventArgs(SignedInGamer gamer)
        {
            Gamer = gamer;
        }

        public SignedInGamer Gamer { get; private set; }
    }
}
