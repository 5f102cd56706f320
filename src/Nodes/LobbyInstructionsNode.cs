/*
 * Draws the lobby instructions bar: a background image with localised ready and not-ready labels.
 * Everything is placed once in the constructor and never changed. It has no update override, so
 * its visibility is left to the base node.
 */
using Barrage;
using Barrage.Global;
using Barrage.Textures;
using Barrage.Meshes;
using Barrage.Meshes.Text;
using Barrage.Language;
using Barrage.Items._2D;
using Barrage.Elements;
using Microsoft.Xna.Framework;
using Rectangle = Barrage.Items._2D.Rectangle;


namespace LittleRacers.Nodes
{
    class LobbyInstructionsNode : Node
    {
        #region Constants

        /// <summary>
        /// The whole bar is shifted 64 units left of centre, and the label positions are relative
        /// to this.
        /// </summary>
        private const float BASE_X       = -64;
        private const float BASE_Y       = -270;

        private const float IMAGE_WIDTH  = 1280;
        private const float IMAGE_HEIGHT = 128;
        private const string IMAGE_TEXTURE = "GUI/Lobby_Instructions";


        private const float TEXT_Y       = 17;

        private const float TEXT_WIDTH   = 230;
        private const float TEXT_HEIGHT  = 64;

        private const float READY_X      = -370;
        private const float NOT_READY_X  = -120;
        private const float TEXT_SCALE   = 0.7f;

        private const string READY_TEXT    = "READY";
        private const string NOT_READY_TEXT = "NOT_READY";
        private const string INVITE_TEXT   = "INVITE";
        private const string CARD_TEXT     = "PLAYER_CARD";

        #endregion Constants

        #region Fields

        Rectangle imageRectangle;

        #endregion Fields

        public LobbyInstructionsNode()
            : base()
        {
            Motion.Translation = new Vector3(BASE_X, BASE_Y, 0);

            imageRectangle = new Rectangle(TextureManager.Textures[IMAGE_TEXTURE], new Vector2(IMAGE_WIDTH, IMAGE_HEIGHT));
            addElement(imageRectangle);

            // Both labels use left-aligned text in a 230x64 box at 0.7 scale, centred vertically.
            TextBoxDrawProperties props = new TextBoxDrawProperties(HorizontalAlignment.Left, new Vector2(TEXT_WIDTH, TEXT_HEIGHT), TEXT_SCALE, VerticalAlignment.Center);

            
            
            BasicTextBox textBox;

            textBox = new BasicTextBox(BitmapFontManager.Fonts["GUI"], props);
            // Centred at the left edge plus half the width: -370 + 115 = -255 relative to the
            // node.
            textBox.Motion.Translation = new Vector3(READY_X + TEXT_WIDTH / 2f, TEXT_Y, 0);
            textBox.Text = LanguageManager.Texts[READY_TEXT];
            addElement(textBox);

            textBox = new BasicTextBox(BitmapFontManager.Fonts["GUI"], props);
            textBox.Motion.Translation = new Vector3(NOT_READY_X + TEXT_WIDTH / 2f, TEXT_Y, 0);
            textBox.Text = LanguageManager.Texts[NOT_READY_TEXT];
            addElement(textBox);
        }
    }
}
