// Stand-in for the Barrage engine's game base class: runs the current section and switches
// sections when asked.
using System;
using Barrage.Global;

namespace Barrage
{
    /// <summary>
    /// The game: its current section, the queued section change and the end flag.
    /// </summary>
    public abstract class Game : IDisposable
    {
        /// <summary>Set by the game to end the engine's loop.</summary>
        protected bool finished;

        private GameSection section;
        private GameSection nextSection;
        private bool sectionQueued;

        protected Game()
        {
        }

        internal bool Finished
        {
            get { return finished; }
        }

        /// <summary>The section running now.</summary>
        public GameSection CurrentSection
        {
            get { return section; }
        }

        /// <summary>Queues a ready-made section; it is loaded at the end of the frame.</summary>
        public GameSection NextGameSection
        {
            set
            {
                nextSection = value;
                sectionQueued = true;
            }
        }

        /// <summary>Queues the section GetSection gives for that id.</summary>
        public int NextGameSectionId
        {
            set { NextGameSection = GetSection(value); }
        }

        public virtual void InitGame()
        {
        }

        /// <summary>
        /// Loads a section queued in the last frame, then runs the section's loop and updates its
        /// scenes. Exceptions are let out.
        /// </summary>
        public virtual void MainLoop()
        {
            if (sectionQueued)
            {
                sectionQueued = false;
                GameSection next = nextSection;
                nextSection = null;
                LoadSection(next, true);
            }
            if (section != null)
            {
                section.MainLoop();
                // A section that is being left is not updated again.
                if (!sectionQueued)
                    section.UpdateScenes();
            }
        }

        /// <summary>Renders the current section.</summary>
        internal void Render()
        {
            if (section != null)
                section.Render();
        }

        public void LoadSection(GameSection section)
        {
            LoadSection(section, true);
        }

        /// <summary>
        /// Disposes the old section and makes the new one current, building its scenes and
        /// render processes when asked.
        /// </summary>
        public virtual void LoadSection(GameSection section, bool initSection)
        {
            if (this.section != null && this.section != section)
                this.section.Dispose();
            this.section = section;
            if (section != null && initSection)
            {
                section.initScenes();
                section.initRenderProcesses();
            }
        }

        public virtual GameSection GetSection(int sectionId)
        {
            return null;
        }

        public virtual void Dispose()
        {
            if (section != null)
                section.Dispose();
            section = null;
        }
    }
}
