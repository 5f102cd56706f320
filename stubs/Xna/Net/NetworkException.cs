// Stand-in for XNA's Microsoft.Xna.Framework.Net.NetworkException: the base of network errors.
using System;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// A network operation failed.
    /// </summary>
    public class NetworkException : Exception
    {
        public NetworkException(string message)
            : base(message)
        {
        }
    }
}
