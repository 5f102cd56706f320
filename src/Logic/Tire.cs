using Microsoft.Xna.Framework;

namespace LittleRacers.Logic
{
    /// <summary>
    /// A stack of tyres beside the track, which cars can push.
    /// </summary>
    public class Tire
    {
        public Vector2 Position { get; private set; }
    }
}
