// Stand-in for the Barrage engine: Jukebox, the music player (its state is kept, no music is played).
namespace Barrage.Audios
{
    /// <summary>
    /// Plays a music playlist. Silent here: only whether it is playing is kept.
    /// </summary>
    public class Jukebox
    {
        /// <summary>A player for the named playlist; it becomes the Instance.</summary>
        public Jukebox(string name)
        {
            Instance = this;
        }

        /// <summary>The last jukebox created.</summary>
        public static Jukebox Instance { get; private set; }

        /// <summary>Whether the music has been started and not stopped.</summary>
        public bool Playing { get; private set; }

        /// <summary>Starts the music.</summary>
        public void Start()
        {
            Playing = true;
        }

        /// <summary>Stops the music.</summary>
        public void Stop()
        {
            Playing = false;
        }
    }
}
