// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The icon of a guide message box.
    /// </summary>
    public enum MessageBoxIcon
    {
        Error,
        Warning,
    }
}
