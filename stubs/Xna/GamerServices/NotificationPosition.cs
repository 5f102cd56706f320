// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.NotificationPosition.

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// Where guide notifications would pop up.
    /// </summary>
    public enum NotificationPosition
    {
        BottomCenter,
    }
}
