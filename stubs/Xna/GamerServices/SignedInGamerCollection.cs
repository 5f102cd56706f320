// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.SignedInGamerCollection: the profiles
// signed in on this machine's pads, in pad order.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The signed-in profiles; indexed by pad, null where nobody is signed in.
    /// </summary>
    public sealed class SignedInGamerCollection : GamerCollection<SignedInGamer>
    {
        internal SignedInGamerCollection()
            : base(new List<SignedInGamer>())
        {
        }

        /// <summary>The profile signed in on that pad, or null.</summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get
            {
                foreach (SignedInGamer gamer in Inner)
                {
                    if (gamer.PlayerIndex == index)
                        return gamer;
                }
                return null;
            }
        }

        /// <summary>Adds a profile, keeping pad order.</summary>
        internal void Add(SignedInGamer gamer)
        {
            int at = 0;
            while (at < Inner.Count && Inner[at].PlayerIndex < gamer.PlayerIndex)
                at++;
            Inner.Insert(at, gamer);
        }

        /// <summary>Removes a profile.</summary>
        internal void Remove(SignedInGamer gamer)
        {
            Inner.Remove(gamer);
        }
    }
}
