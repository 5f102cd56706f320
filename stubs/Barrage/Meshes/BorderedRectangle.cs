// Stand-in for the Barrage engine: BorderedRectangle, a nine-slice rectangle of a given size.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Barrage.Meshes
{
    /// <summary>
    /// A rectangle whose texture borders keep their size when it is resized.
    /// </summary>
    public class BorderedRectangle : Mesh
    {
        /// <summary>Creates the rectangle; the borders are not used here.</summary>
        public BorderedRectangle(Texture2D texture, Vector2 size, float[] borders)
        {
            FirstMaterial.Texture = texture;
            Size = size;
        }

        /// <summary>Width and height.</summary>
        public Vector2 Size { get; set; }
    }
}
