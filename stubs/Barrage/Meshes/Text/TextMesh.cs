// Stand-in for the Barrage engine: TextMesh, a line of text; rendering it puts the text on the Screen.
using Barrage.Global;
using Microsoft.Xna.Framework;

namespace Barrage.Meshes.Text
{
    /// <summary>
    /// A line of text in a bitmap font. When its item renders, the text is added to the Screen.
    /// </summary>
    public class TextMesh : Mesh
    {
        /// <summary>Creates an empty line of text.</summary>
        public TextMesh(BitmapFont font, TextDrawProperties properties)
        {
            Offset = properties != null ? properties.Offset : Vector2.Zero;
        }

        /// <summary>The text shown.</summary>
        public string Text { get; set; }

        /// <summary>Offset of the text from its item.</summary>
        public Vector2 Offset { get; set; }

        /// <summary>Puts the text on the screen.</summary>
        internal override void Render()
        {
            Screen.Add(Text);
        }
    }
}
