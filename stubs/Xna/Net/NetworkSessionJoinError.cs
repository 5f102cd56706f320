// Stand-in for XNA's Microsoft.Xna.Framework.Net.NetworkSessionJoinError.

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// Why a join failed.
    /// </summary>
    public enum NetworkSessionJoinError
    {
        SessionNotFound,
        SessionNotJoinable,
        SessionFull,
    }
}
