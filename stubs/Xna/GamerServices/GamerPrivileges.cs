// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.GamerPrivileges: the profiles here
// have every privilege.

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// What a profile may do; everything is allowed here.
    /// </summary>
    public sealed class GamerPrivileges
    {
        internal GamerPrivileges()
        {
        }

        /// <summary>The profile may join and host LIVE sessions.</summary>
        public bool AllowOnlineSessions
        {
            get { return true; }
        }

        /// <summary>The profile may buy content (though the marketplace sells nothing here).</summary>
        public bool AllowPurchaseContent
        {
            get { return true; }
        }

        /// <summary>Whose profiles this profile may view.</summary>
        public GamerPrivilegeSetting AllowProfileViewing
        {
            get { return GamerPrivilegeSetting.Everyone; }
        }
    }
}
