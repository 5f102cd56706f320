// Stand-in for XNA's Microsoft.Xna.Framework.Net.NetworkSessionEndReason.

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// Why a session ended for this machine.
    /// </summary>
    public enum NetworkSessionEndReason
    {
        ClientSignedOut,
        HostEndedSession,
        RemovedByHost,
    }
}
