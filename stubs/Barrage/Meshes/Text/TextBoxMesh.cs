// Stand-in for the Barrage engine: TextBoxMesh, text laid out in a box; rendering it puts the text on the Screen.
using Barrage.Global;

namespace Barrage.Meshes.Text
{
    /// <summary>
    /// Text laid out in a box. When its item renders, the text is added to the Screen.
    /// </summary>
    public class TextBoxMesh : Mesh
    {
        /// <summary>Creates an empty text box.</summary>
        public TextBoxMesh(BitmapFont font, TextBoxDrawProperties properties)
        {
            DrawProperties = properties;
        }

        /// <summary>Box layout of the text.</summary>
        public TextBoxDrawProperties DrawProperties { get; set; }

        /// <summary>The text shown.</summary>
        public string Text { get; set; }

        /// <summary>Puts the text on the screen.</summary>
        internal override void Render()
        {
            Screen.Add(Text);
        }
    }
}
