// Stand-in for the Barrage engine's section base class: a screen of the game with its scenes and
// render processes.
using System;
using System.Collections.Generic;
using Barrage.Render;

namespace Barrage
{
    /// <summary>
    /// A section: updated and rendered once a frame while it is the game's current one.
    /// </summary>
    public abstract class GameSection : IDisposable
    {
        private readonly List<Scene> scenes = new List<Scene>();
        private readonly List<RenderProcess> renderProcesses = new List<RenderProcess>();

        protected GameSection()
        {
        }

        public abstract int Id { get; }

        protected List<RenderProcess> RenderProcesses
        {
            get { return renderProcesses; }
        }

        protected internal virtual void initScenes()
        {
        }

        /// <summary>
        /// Makes one render process that draws the section's scenes in the order they were added.
        /// </summary>
        protected internal virtual void initRenderProcesses()
        {
            RenderProcess process = new RenderProcess(scenes.Count > 0 ? scenes[0] : null);
            for (int i = 1; i < scenes.Count; i++)
                process.addSource(scenes[i]);
            AddRenderProcess(process);
        }

        protected void AddScene(Scene scene)
        {
            scenes.Add(scene);
        }

        protected void AddRenderProcess(RenderProcess process)
        {
            renderProcesses.Add(process);
        }

        /// <summary>The section's own work each frame.</summary>
        public virtual void MainLoop()
        {
        }

        /// <summary>Updates the section's scenes; the engine does it after MainLoop.</summary>
        internal void UpdateScenes()
        {
            foreach (Scene scene in scenes.ToArray())
                scene.Update();
        }

        /// <summary>Renders the section's processes.</summary>
        internal virtual void Render()
        {
            foreach (RenderProcess process in renderProcesses.ToArray())
                process.Render();
        }

        /// <summary>Text the screen shows as selected; GUI sections name their element.</summary>
        internal virtual string SelectedId
        {
            get { return null; }
        }

        public virtual void Dispose()
        {
            scenes.Clear();
            renderProcesses.Clear();
        }

        /// <summary>
        /// The engine keyboard, found before any imported Keyboard type.
        /// </summary>
        protected static class Keyboard
        {
            public static Barrage.Input.Keyboard Instance
            {
                get { return Barrage.Input.Keyboard.Instance; }
            }
        }

        /// <summary>
        /// The engine timer, found before System.Threading.Timer where that is imported.
        /// </summary>
        protected static class Timer
        {
            public static class DefaultTimer
            {
                public static long TotalTime { get { return Global.Timer.DefaultTimer.TotalTime; } }
                public static long CurrentTotalTime { get { return Global.Timer.DefaultTimer.CurrentTotalTime; } }
                public static float TotalTimeSeconds { get { return Global.Timer.DefaultTimer.TotalTimeSeconds; } }
                public static float LastIntervalSeconds { get { return Global.Timer.DefaultTimer.LastIntervalSeconds; } }
            }
        }
    }
}
