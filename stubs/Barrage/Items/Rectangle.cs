// Stand-in for the Barrage engine: Rectangle, an item showing a textured or coloured rectangle.
using Barrage.Meshes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Barrage.Items._2D
{
    /// <summary>
    /// An item drawing a rectangle of a given size, textured or plain coloured.
    /// </summary>
    public class Rectangle : Item
    {
        private readonly Sized2DRectangleMesh rectangleMesh;

        /// <summary>A textured rectangle; the texture may be null.</summary>
        public Rectangle(Texture2D texture, Vector2 size)
        {
            rectangleMesh = new Sized2DRectangleMesh(size, texture);
            addMesh(rectangleMesh);
        }

        /// <summary>A plain rectangle of the given colour.</summary>
        public Rectangle(Vector2 size, Color color)
            : this(null, size)
        {
            Diffuse = color;
        }

        /// <summary>The rectangle's mesh.</summary>
        public Sized2DRectangleMesh RectangleMesh
        {
            get { return rectangleMesh; }
        }
    }
}
