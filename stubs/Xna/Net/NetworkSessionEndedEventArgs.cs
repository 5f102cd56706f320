// Stand-in for XNA's Microsoft.Xna.Framework.Net.NetworkSessionEndedEventArgs.
using System;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// Why the session ended for this machine.
    /// </summary>
    public class NetworkSessionEndedEventArgs : EventArgs
    {
        public NetworkSessionEndedEventArgs(NetworkSessionEndReason endReason)
        {
            EndReason = endReason;
        }

        public NetworkSessionEndReason EndReason { get; private set; }
    }
}
