// Stand-in for the Barrage engine: SimpleAudio, one sound effect (its state is kept, no sound is made).
using Microsoft.Xna.Framework.Audio;

namespace Barrage.Audios
{
    /// <summary>
    /// A sound effect that can be started and stopped, with speed and volume. Silent here: the
    /// effect is null and only the state is kept.
    /// </summary>
    public class SimpleAudio : Audio
    {
        /// <summary>A sound for the given effect (null here).</summary>
        public SimpleAudio(SoundEffect effect)
        {
            Speed = 1f;
            Volume = 1f;
        }

        /// <summary>Whether the sound has been started and not stopped.</summary>
        public bool Playing { get; private set; }

        /// <summary>Playback speed (pitch factor), 1 at first.</summary>
        public float Speed { get; set; }

        /// <summary>Volume, 0 to 1; 1 at first.</summary>
        public float Volume { get; set; }

        /// <summary>Starts the sound.</summary>
        public override void Start()
        {
            Playing = true;
        }

        /// <summary>Stops the sound.</summary>
        public void Stop()
        {
            Playing = false;
        }

        /// <summary>Stops the sound.</summary>
        public override void Dispose()
        {
            Playing = false;
            base.Dispose();
        }
    }
}
