// Stand-in for the Barrage engine's splash screen section: shows its image for a few seconds,
// or until A, Start or Enter, then moves on.
using Barrage.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Barrage.Sections
{
    /// <summary>
    /// A full-screen image shown for ShowTime milliseconds.
    /// </summary>
    public abstract class SplashScreenSection : GameSection
    {
        /// <summary>How long the image shows, in milliseconds.</summary>
        public const long ShowTime = 3000;

        private long startTime = -1;
        private bool done;

        /// <summary>The image is a blank placeholder here, so it is not kept.</summary>
        protected SplashScreenSection(Texture2D image)
        {
        }

        /// <summary>Called once when the splash is over; picks the next section.</summary>
        protected abstract void GoToNextSection();

        public override void MainLoop()
        {
            long now = Global.Timer.DefaultTimer.TotalTime;
            if (startTime < 0)
                startTime = now;
            if (!done && (now - startTime >= ShowTime || Gamepad.AnyButtonReleased(Buttons.A)
                || Gamepad.AnyButtonReleased(Buttons.Start) || Keyboard.Instance.KeyReleased(Keys.Enter)))
            {
                done = true;
                GoToNextSection();
            }
            base.MainLoop();
        }
    }
}
