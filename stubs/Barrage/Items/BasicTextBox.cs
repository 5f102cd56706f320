// Stand-in for the Barrage engine: BasicTextBox, an item showing text laid out in a box.
using Barrage.Meshes.Text;

namespace Barrage.Items._2D
{
    /// <summary>
    /// An item showing text in a box through a TextBoxMesh; when rendered while visible, the mesh
    /// puts the text on the Screen.
    /// </summary>
    public class BasicTextBox : Item
    {
        private readonly TextBoxMesh textBoxMesh;

        /// <summary>A text box drawn with the given properties.</summary>
        public BasicTextBox(BitmapFont font, TextBoxDrawProperties properties)
        {
            textBoxMesh = new TextBoxMesh(font, properties);
            addMesh(textBoxMesh);
        }

        /// <summary>The text shown.</summary>
        public string Text
        {
            get { return textBoxMesh.Text; }
            set { textBoxMesh.Text = value; }
        }

        /// <summary>The mesh holding the text and its layout.</summary>
        public TextBoxMesh TextBoxMesh
        {
            get { return textBoxMesh; }
        }
    }
}
