/*
 * Draws the lobby host's instructions bar: a background image and one localised kick-player label,
 * placed once in the constructor. The bar shows only while a multiplayer session is active and
 * this machine is the host, and this is checked on every update.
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
    class LobbyHostInstructionsNode : Node
    {
        #region Constants

        private const float BASE_X = 0;
        private const float BASE_Y = -270;

        private const float IMAGE_WIDTH = 1280;
        private const float IMAGE_HEIGHT = 128;
        private const string IMAGE_TEXTURE = "GUI/LobbyHostInstructions";

        /// <summary>
        /// Label row, 30 units below the node centre.
        /// </summary>
        private const float TEXT_Y = -30;

        private const float TEXT_WIDTH = 350;
        private const float TEXT_HEIGHT = 64;

        private const float KICK_X = 10;
        
        private const float TEXT_SCALE = 0.7f;

        private const string KICK_TEXT = "KICK_PLAYER";

        #endregion Constants

        #region Fields

        Rectangle imageRectangle;

        #endregion Fields

        public LobbyHostInstructionsNode()
            : base()
        {
            Motion.Translation = new Vector3(BASE_X, BASE_Y, 0);

            imageRectangle = new Rectangle(TextureManager.Textures[IMAGE_TEXTURE], new Vector2(IMAGE_WIDTH, IMAGE_HEIGHT));
            addElement(imageRectangle);

            // Left-aligned text in a 350x64 box at 0.7 scale, centred vertically.
            TextBoxDrawProperties props = new TextBoxDrawProperties(HorizontalAlignment.Left, new Vector2(TEXT_WIDTH, TEXT_HEIGHT), TEXT_SCALE, VerticalAlignment.Center);

            BasicTextBox textBox;

            textBox = new BasicTextBox(BitmapFontManager.Fonts["GUI"], props);
            // Centred at the left edge plus half the width: 10 + 175 = 185.
            textBox.Motion.Translation = new Vector3(KICK_X + TEXT_WIDTH / 2f, TEXT_Y, 0);
            textBox.Text = LanguageManager.Texts[KICK_TEXT];
            addElement(textBox);

        }

        protected override void DoUpdate()
        {
            // Visibility is recomputed on every frame, so the bar hides as soon as multiplayer
            // ends or this machine stops being host.
            Visible = LittleRacers.Logic.Multiplayer.Active && LittleRacers.Logic.Multiplayer.IsHost;
            
            base.DoUpdate();
        }
    }
}
