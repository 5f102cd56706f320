// Stand-in for XNA's Microsoft.Xna.Framework.Net.SendDataOptions: in this in-process network every
// packet arrives, in order, whichever option is given.
using System;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// How a packet would be sent.
    /// </summary>
    [Flags]
    public enum SendDataOptions
    {
        None = 0,
        ReliableInOrder = 3,
    }
}
