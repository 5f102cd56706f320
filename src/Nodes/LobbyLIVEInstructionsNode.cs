/*
 * Builds a fixed lobby panel: an image rectangle and two localized labels, all placed relative to
 * one base offset. Both labels share one set of text box properties and differ only in x position
 * and text key.
 */
using Microsoft.Xna.Framework;
using LittleRacers.Logic;
using Barrage.Elements;
using Barrage.Items._2D;
using Barrage.Meshes.Text;
using Barrage.Language;

namespace LittleRacers.Nodes
{
    class LobbyLIVEInstructionsNode : Node
    {
        /// <summary>
        /// Offset of the whole node; the image and both labels are positioned relative to it.
        /// </summary>
        const float BASE_X = -64f;
        const float BASE_Y = -270f;

        const float IMAGE_WIDTH = 1280;
        const float IMAGE_HEIGHT = 128;
        const string IMAGE_TEXTURE = "GUI/LobbyLIVEInstructions";

        const float TEXT_Y = 17f;
        const float TEXT_WIDTH = 230;
        const float TEXT_HEIGHT = 64;

        const float INVITE_X = 120f;
        const float CARD_X = 380f;

        const float TEXT_SCALE = 0.7f;

        const string INVITE_TEXT = "INVITE";
        const string CARD_TEXT = "PLAYER_CARD";
        
        Barrage.Items._2D.Rectangle imageRectangle;

        public LobbyLIVEInstructionsNode()
        {
            Motion.Translation = new Vector3(BASE_X, BASE_Y, 0f);

            imageRectangle = new Barrage.Items._2D.Rectangle(Barrage.Textures.TextureManager.Textures[IMAGE_TEXTURE], new Vector2(IMAGE_WIDTH, IMAGE_HEIGHT));
            addElement(imageRectangle);

            // One properties object serves both labels, so they share the same box size, scale and
            // alignment.
            TextBoxDrawProperties textBoxProps = new TextBoxDrawProperties(HorizontalAlignment.Left, new Vector2(TEXT_WIDTH, TEXT_HEIGHT), TEXT_SCALE, VerticalAlignment.Center, Vector2.Zero);
            BasicTextBox text = new BasicTextBox(BitmapFontManager.Fonts["GUI"], textBoxProps);
            // Each label sits half its box width right of its INVITE_X or CARD_X point.
            text.Motion.Translation = new Vector3(INVITE_X + TEXT_WIDTH / 2f, TEXT_Y, 0f);
            // The text is looked up by key once, at construction.
            text.Text = LanguageManager.Texts[INVITE_TEXT];

            addElement(text);

            text = new BasicTextBox(BitmapFontManager.Fonts["GUI"], textBoxProps);
            // With CARD_X 380 and TEXT_WIDTH 230, this label sits at x 495 relative to the node,
            // 260 to the right of the invite label at 235.
            text.Motion.Translation = new Vector3(CARD_X + TEXT_WIDTH / 2f, TEXT_Y, 0f);
            text.Text = LanguageManager.Texts[CARD_TEXT];

            addElement(text);
        }
    }
}
