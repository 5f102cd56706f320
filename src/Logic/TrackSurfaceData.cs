using Microsoft.Xna.Framework;

namespace LittleRacers.Logic
{
    /// <summary>
    /// What the ground is like at a point: its grip and the colour of skid marks on it.
    /// </summary>
    public class TrackSurfaceData
    {
        public Color SkidColor { get; private set; }
    }
}
