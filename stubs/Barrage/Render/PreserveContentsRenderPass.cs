// Stand-in for the Barrage engine: PreserveContentsRenderPass, a pass whose target keeps its contents between frames.
using Microsoft.Xna.Framework;

namespace Barrage.Render
{
    /// <summary>
    /// A pass whose target is cleared once and then keeps what was drawn into it.
    /// </summary>
    public class PreserveContentsRenderPass : RenderPass
    {
        /// <summary>A pass cleared once to the given colour.</summary>
        public PreserveContentsRenderPass(Color clearColor)
        {
            BackgroundColor = clearColor;
        }
    }
}
