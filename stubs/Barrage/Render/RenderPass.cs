// Stand-in for the Barrage engine: RenderPass, scenes drawn into a render target.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Barrage.Render
{
    /// <summary>
    /// Scenes drawn into a render target cleared to a background colour (state only).
    /// </summary>
    public class RenderPass
    {
        private readonly List<Scene> sources = new List<Scene>();
        private readonly RenderTarget renderTarget = new RenderTarget();

        /// <summary>Colour the target is cleared to.</summary>
        public Color BackgroundColor { get; set; }

        /// <summary>Whether depth testing is on.</summary>
        public bool ZCull { get; set; }

        /// <summary>Where the pass draws; exists from construction.</summary>
        public RenderTarget RenderTarget
        {
            get { return renderTarget; }
        }

        /// <summary>Adds a scene drawn by this pass.</summary>
        public void addSource(Scene scene)
        {
            sources.Add(scene);
        }

        /// <summary>Renders the pass's scenes, in order.</summary>
        internal void Render()
        {
            foreach (Scene scene in sources)
            {
                if (scene != null)
                    scene.Render();
            }
        }
    }
}
