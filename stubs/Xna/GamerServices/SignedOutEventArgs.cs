// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.SignedOutEventArgs: the argument of
// the sign-out event.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// A profile signed out; the game reads nothing more of it.
    /// </summary>
    public class SignedOutEventArgs : EventArgs
    {
    }
}
