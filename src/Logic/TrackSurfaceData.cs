using Microsoft.Xna.Framework;

namespace LittleRacers.Logic
{
    /// <summary>
    /// What the ground is like at a point: its grip and the colour of skid marks on it.
    /// </summary>
    public class TrackSurfaceData
    {
        public TrackSurfaceData(float grip, Color skidColor)
        {
            this.grip = grip;
            this.skidColor = skidColor;
        }

        private float grip;
        /// <summary>How well tyres hold and how fast a car can go, 0..1.</summary>
        public float Grip
        {
            get { return grip; }
        }

        private Color skidColor;
        public Color SkidColor
        {
            get { return skidColor; }
        }
    }
}
