// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.GamerCollection<T>: a read-only list of
// gamers, kept up to date by the stand-ins that own it.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// A read-only, live list of gamers.
    /// </summary>
    public class GamerCollection<T> : ReadOnlyCollection<T> where T : Gamer
    {
        internal GamerCollection(IList<T> list)
            : base(list)
        {
        }

        /// <summary>The list behind this collection, for the stand-ins that change it.</summary>
        internal IList<T> Inner
        {
            get { return Items; }
        }
    }
}
