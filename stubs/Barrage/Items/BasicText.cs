// Stand-in for the Barrage engine: BasicText, an item showing one line of text.
using Barrage.Meshes.Text;
using Microsoft.Xna.Framework;

namespace Barrage.Items._2D
{
    /// <summary>
    /// An item showing a line of text through a TextMesh; when rendered while visible, the mesh
    /// puts the text on the Screen.
    /// </summary>
    public class BasicText : Item
    {
        private readonly TextMesh textMesh;

        /// <summary>Text at scale one with no offset.</summary>
        public BasicText(BitmapFont font)
            : this(font, new TextDrawProperties(1f, Vector2.Zero))
        {
        }

        /// <summary>Text drawn with the given properties.</summary>
        public BasicText(BitmapFont font, TextDrawProperties properties)
        {
            textMesh = new TextMesh(font, properties);
            addMesh(textMesh);
        }

        /// <summary>The text shown.</summary>
        public string Text
        {
            get { return textMesh.Text; }
            set { textMesh.Text = value; }
        }
    }
}
