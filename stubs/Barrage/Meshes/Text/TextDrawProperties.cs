// Stand-in for the Barrage engine: TextDrawProperties, how a line of text is drawn.
using Microsoft.Xna.Framework;

namespace Barrage.Meshes.Text
{
    /// <summary>
    /// Scale, offset and alignment of a line of text; only the offset is kept, for the text mesh.
    /// </summary>
    public class TextDrawProperties
    {
        /// <summary>Left-aligned text.</summary>
        public TextDrawProperties(float scale, Vector2 offset)
            : this(scale, offset, HorizontalAlignment.Left)
        {
        }

        /// <summary>Text with the given alignment.</summary>
        public TextDrawProperties(float scale, Vector2 offset, HorizontalAlignment alignment)
        {
            Offset = offset;
        }

        public Vector2 Offset { get; private set; }
    }
}
