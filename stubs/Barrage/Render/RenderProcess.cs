// Stand-in for the Barrage engine: RenderProcess, the passes and scenes that make up a frame.
using System.Collections.Generic;

namespace Barrage.Render
{
    /// <summary>
    /// Renders a frame: the intermediate passes, then the main scene, then the added scenes on
    /// top. Rendering a scene means calling its Render().
    /// </summary>
    public class RenderProcess
    {
        private readonly Scene mainScene;
        private readonly List<RenderPass> intermediatePasses = new List<RenderPass>();
        private readonly List<Scene> sources = new List<Scene>();
        private readonly RenderPass finalRenderPass = new RenderPass();

        /// <summary>A process drawing the given scene (which may be null).</summary>
        public RenderProcess(Scene mainScene)
        {
            this.mainScene = mainScene;
        }

        /// <summary>The pass that draws to the screen.</summary>
        public RenderPass FinalRenderPass
        {
            get { return finalRenderPass; }
        }

        /// <summary>Adds a pass rendered before the main scene.</summary>
        public void addIntermediatePass(RenderPass pass)
        {
            intermediatePasses.Add(pass);
        }

        /// <summary>Adds a scene rendered after (over) the main scene.</summary>
        public void addSource(Scene scene)
        {
            sources.Add(scene);
        }

        /// <summary>Renders the passes, the main scene and the added scenes, in that order.</summary>
        public void Render()
        {
            foreach (RenderPass pass in intermediatePasses)
                pass.Render();
            if (mainScene != null)
                mainScene.Render();
            foreach (Scene scene in sources)
            {
                if (scene != null)
                    scene.Render();
            }
        }
    }
}
