// Stand-in for XNA's Microsoft.Xna.Framework.Net.NetworkSessionType.

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// The kind of network session. Local sessions cannot be found by others.
    /// </summary>
    public enum NetworkSessionType
    {
        Local,
        SystemLink,
        PlayerMatch,
    }
}
