// Stand-in for XNA's Microsoft.Xna.Framework.Net.AvailableNetworkSessionCollection: the result of
// NetworkSession.Find.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// The sessions a search found.
    /// </summary>
    public sealed class AvailableNetworkSessionCollection : ReadOnlyCollection<AvailableNetworkSession>, IDisposable
    {
        internal AvailableNetworkSessionCollection(IList<AvailableNetworkSession> sessions)
            : base(sessions)
        {
        }

        /// <summary>Nothing to free here.</summary>
        public void Dispose()
        {
        }
    }
}
