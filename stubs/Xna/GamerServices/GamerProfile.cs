// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.GamerProfile: there are no gamer
// pictures here, so the picture is a null placeholder.
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// A gamer's profile as far as the game reads it.
    /// </summary>
    public sealed class GamerProfile
    {
        internal GamerProfile()
        {
        }

        /// <summary>The gamer picture: always null here (no art ships).</summary>
        public Texture2D GamerPicture
        {
            get { return null; }
        }
    }
}
