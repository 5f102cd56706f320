// Stand-in for the Barrage engine: Audio, the base of sounds, with the global volumes (no sound is made).
using System;

namespace Barrage
{
    /// <summary>
    /// A sound that can be started; also holds the music and sound volumes (0 to 1).
    /// </summary>
    public abstract class Audio : IDisposable
    {
        private static float musicVolume = 1f;
        private static float soundVolume = 1f;

        /// <summary>Music volume, 0 to 1.</summary>
        public static float MusicVolume
        {
            get { return musicVolume; }
            set { musicVolume = Math.Clamp(value, 0f, 1f); }
        }

        /// <summary>Sound effect volume, 0 to 1.</summary>
        public static float SoundVolume
        {
            get { return soundVolume; }
            set { soundVolume = Math.Clamp(value, 0f, 1f); }
        }

        /// <summary>Starts the sound.</summary>
        public abstract void Start();

        /// <summary>Releases the sound; the base does nothing.</summary>
        public virtual void Dispose()
        {
        }
    }
}
