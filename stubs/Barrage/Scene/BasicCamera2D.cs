// Stand-in for the Barrage engine: BasicCamera2D, a 2D camera kept inside given bounds.
using Microsoft.Xna.Framework;

namespace Barrage.Elements.Cameras
{
    /// <summary>
    /// A 2D camera looking at Position, limited to the MinBound..MaxBound area (state only).
    /// </summary>
    public class BasicCamera2D : Camera
    {
        /// <summary>Upper corner of the area the camera may show.</summary>
        public Vector2 MaxBound { get; set; }

        /// <summary>Lower corner of the area the camera may show.</summary>
        public Vector2 MinBound { get; set; }

        /// <summary>The point the camera looks at.</summary>
        public Vector2 Position { get; set; }
    }
}
