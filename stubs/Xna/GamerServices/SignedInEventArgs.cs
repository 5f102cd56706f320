// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.SignedInEventArgs: the argument of
// the sign-in event.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// A profile signed in; the game reads nothing more of it.
    /// </summary>
    public class SignedInEventArgs : EventArgs
    {
    }
}
