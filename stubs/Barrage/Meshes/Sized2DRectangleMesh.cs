// Stand-in for the Barrage engine: Sized2DRectangleMesh, a textured rectangle of a given size.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Barrage.Meshes
{
    /// <summary>
    /// A textured rectangle of a given size, centred on its item.
    /// </summary>
    public class Sized2DRectangleMesh : Mesh
    {
        /// <summary>Creates the rectangle; the texture may be null.</summary>
        public Sized2DRectangleMesh(Vector2 size, Texture texture)
        {
            Size = size;
            FirstMaterial.Texture = texture;
        }

        /// <summary>Width and height.</summary>
        public Vector2 Size { get; set; }
    }
}
