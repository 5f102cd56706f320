// Stand-in for the Barrage engine: TextBoxDrawProperties, how text is laid out in a box.
using Microsoft.Xna.Framework;

namespace Barrage.Meshes.Text
{
    /// <summary>
    /// Box size, scale, alignments and offset of a text box (nothing is drawn, so none is kept).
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
        }
    }
}
