// Stand-in for XNA's Microsoft.Xna.Framework.Net.NetworkSessionJoinException: thrown when a session
// cannot be joined (ended, full, or not joinable now).

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// A join failed, for the reason in JoinError.
    /// </summary>
    public class NetworkSessionJoinException : NetworkException
    {
        public NetworkSessionJoinException(NetworkSessionJoinError joinError)
            : base("The session could not be joined: " + joinError + ".")
        {
            JoinError = joinError;
        }

        /// <summary>Why the join failed.</summary>
        public NetworkSessionJoinError JoinError { get; private set; }
    }
}
