// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.GamerPresence: the presence is held,
// not shown to anyone.

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// What a profile is doing, as friends would see it.
    /// </summary>
    public sealed class GamerPresence
    {
        internal GamerPresence()
        {
        }

        /// <summary>The presence mode.</summary>
        public GamerPresenceMode PresenceMode { get; set; }
    }
}
