// Stand-in for XNA's Microsoft.Xna.Framework.Net.NetworkSessionProperties: eight optional integer
// values a host publishes and a search matches against.
using System;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// Eight session properties, each null (unset) or an integer.
    /// </summary>
    public sealed class NetworkSessionProperties
    {
        private readonly int?[] values = new int?[8];

        /// <summary>A property, null when unset.</summary>
        public int? this[int index]
        {
            get
            {
                CheckIndex(index);
                return values[index];
            }
            set
            {
                CheckIndex(index);
                values[index] = value;
            }
        }

        /// <summary>A copy of these properties (null gives all unset).</summary>
        internal static NetworkSessionProperties Copy(NetworkSessionProperties from)
        {
            NetworkSessionProperties copy = new NetworkSessionProperties();
            if (from != null)
                Array.Copy(from.values, copy.values, copy.values.Length);
            return copy;
        }

        /// <summary>True when every property set in the search has the same value here.</summary>
        internal bool Matches(NetworkSessionProperties search)
        {
            if (search == null)
                return true;
            for (int i = 0; i < values.Length; i++)
            {
                if (search.values[i].HasValue && search.values[i] != values[i])
                    return false;
            }
            return true;
        }

        private void CheckIndex(int index)
        {
            if (index < 0 || index >= values.Length)
                throw new ArgumentOutOfRangeException("index");
        }
    }
}
