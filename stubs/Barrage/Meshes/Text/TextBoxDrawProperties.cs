// Stand-in for the Barrage engine: TextBoxDrawProperties, how text is laid out in a box.
using Microsoft.Xna.Framework;

namespace Barrage.Meshes.Text
{
    /// <summary>
    /// Box size, scale, alignments and offset of a text box (kept, not used).
    /// </summary>
    public class TextBoxDrawProperties
    {
        /// <summary>A box with no offset.</summary>
        public TextBoxDrawProperties(HorizontalAlignment horizontal, Vector2 boxSize, float scale,
            VerticalAlignment vertical)
            : this(horizontal, boxSize, scale, vertical, Vector2.Zero)
        {
        }

        /// <summary>A box with an offset.</summary>
        public TextBoxDrawProperties(HorizontalAlignment horizontal, Vector2 boxSize, float scale,
            VerticalAlignment vertical, Vector2 offset)
        {
            HorizontalAlignment = horizontal;
            BoxSize = boxSize;
            Scale = scale;
            VerticalAlignment = vertical;
            Offset = offset;
        }

        public HorizontalAlignment HorizontalAlignment { get; private set; }
        public Vector2 BoxSize { get; private set; }
        public float Scale { get; private set; }
        public VerticalAlignment VerticalAlignment { get; private set; }
        public Vector2 Offset { get; private set; }
    }
}
