/*
 * Shows a 1280x128 instruction image with one localized FIND_AGAIN label. Both are positioned once
 * in the constructor, and the node does nothing further after that.
 */
using Barrage.Items._2D;
using Barrage.Meshes.Text;
using Barrage.Textures;
using Microsoft.Xna.Framework;
using Barrage.Language;
using Barrage.Elements;

namespace LittleRacers.Nodes
{
    class FindInstructionsNode : Node
    {
        const float BASE_X = -64f;
        const float BASE_Y = -270f;

        const float IMAGE_WIDTH = 1280f;
        const float IMAGE_HEIGHT = 128f;
        const string IMAGE_TEXTURE = "GUI/Find_Instructions";

        const float TEXT_Y = 17f;

        const float TEXT_WIDTH = 230f;
        const float TEXT_HEIGHT = 64f;
        const float FIND_AGAIN_X = -120f;
        const float TEXT_SCALE = 0.7f;
        const string FIND_AGAIN_TEXT = "FIND_AGAIN";

        Barrage.Items._2D.Rectangle imageRectangle;

        public FindInstructionsNode()
        {
            // The node itself sits at (-64, -270), and the image and text box get their own
            // translations below.
            Motion.Translation = new Vector3(BASE_X, BASE_Y, 0f);
            imageRectangle = new Barrage.Items._2D.Rectangle(TextureManager.Textures[IMAGE_TEXTURE], new Vector2(IMAGE_WIDTH, IMAGE_HEIGHT));
            addElement(imageRectangle);

            // A 230x64 box, left-aligned and vertically centred, with text at 0.7 scale.
            TextBoxDrawProperties properties = new TextBoxDrawProperties(
                HorizontalAlignment.Left,
                new Vector2(TEXT_WIDTH, TEXT_HEIGHT),
                TEXT_SCALE,
                VerticalAlignment.Center
                );

            BasicTextBox textBox = new BasicTextBox(BitmapFontManager.Fonts["GUI"], properties);

            // Adds half the box width to FIND_AGAIN_X: -120 + 230/2 = -5, raised by TEXT_Y (17).
            textBox.Motion.Translation = new Vector3(FIND_AGAIN_X + TEXT_WIDTH / 2f, TEXT_Y, 0);
            textBox.Text = LanguageManager.Texts[FIND_AGAIN_TEXT];

            addElement(textBox);
        }
    }
}
