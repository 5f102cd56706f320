// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.GamerPrivilegeSetting.

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// To whom a privilege applies.
    /// </summary>
    public enum GamerPrivilegeSetting
    {
        Blocked = 0,
        FriendsOnly = 1,
        Everyone = 2,
    }
}
