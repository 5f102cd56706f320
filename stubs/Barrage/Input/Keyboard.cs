// Stand-in for the Barrage engine's keyboard input: keys are tapped by the typed command
// "key NAME" and sampled once a frame by the engine.
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;

namespace Barrage.Input
{
    /// <summary>
    /// The keyboard; pressed and released are edges.
    /// </summary>
    public class Keyboard
    {
        private static readonly Keyboard instance = new Keyboard();

        internal HashSet<Keys> Held = new HashSet<Keys>();
        private HashSet<Keys> current = new HashSet<Keys>(), previous = new HashSet<Keys>();

        protected Keyboard()
        {
        }

        public static Keyboard Instance
        {
            get { return instance; }
        }

        internal void Sample()
        {
            previous = current;
            current = new HashSet<Keys>(Held);
        }

        public bool KeyPressed(Keys key)
        {
            return current.Contains(key) && !previous.Contains(key);
        }

        public bool KeyReleased(Keys key)
        {
            return !current.Contains(key) && previous.Contains(key);
        }
    }
}
