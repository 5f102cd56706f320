// Stand-in for the Barrage engine: RenderTarget, the surface a render pass draws into (no GPU here).
using Microsoft.Xna.Framework.Graphics;

namespace Barrage.Render
{
    /// <summary>
    /// The surface a pass draws into. There is no GPU, so it holds no texture.
    /// </summary>
    public class RenderTarget
    {
        internal RenderTarget()
        {
        }

        /// <summary>The drawn texture: always null here.</summary>
        public Texture2D GetTexture()
        {
            return null;
        }
    }
}
