/*
 * Builds a fixed instruction bar: a 1280 × 128 image placed at y −270, with four localized labels
 * (continue, sign in, ready, not ready) laid out across it. All work happens in the constructor
 * and nothing is updated afterwards, so changing a label or its position means editing these
 * constants.
 */
using System;
using Barrage.Elements;
using Microsoft.Xna.Framework;
using Barrage.Textures;
using Barrage.Items._2D;
using Barrage.Meshes.Text;
using Barrage.Language;
using Rectangle = Barrage.Items._2D.Rectangle;

namespace LittleRacers.Nodes
{
    class PlayerSelectInstructionsNode :Node
    {
        /// <summary>
        /// Node position; the image and the labels are placed relative to it.
        /// </summary>
        private const float BASE_X = 0;
        private const float BASE_Y = -270;

        private const float IMAGE_WIDTH = 1280;
        private const float IMAGE_HEIGHT = 128;
        private const String IMAGE_TEXTURE = "GUI/PlayerSelect_Instructions";

        /// <summary>
        /// Label offsets inside the node: the x values step by 250 from −388 to 362, and all labels
        /// share y 5 and scale 0.8.
        /// </summary>
        private const float TEXT_Y = 5;
        private const float CONTINUE_X = -388;
        private const float SIGN_IN_X = -138;
        private const float SELECT_X   = 112;
        private const float CANCEL_X = 362;
        private const float TEXT_SCALE = 0.8f;

        /// <summary>
        /// Keys into LanguageManager.Texts, not displayed text; the select and cancel labels show
        /// the READY and NOT_READY entries.
        /// </summary>
        private const String CONTINUE_TEXT = "CONTINUE";
        private const String SIGN_IN_TEXT = "SIGN_IN";
        private const String SELECT_TEXT   = "READY";
        private const String CANCEL_TEXT   = "NOT_READY";

        /// <summary>
        /// Held as a field, though it is only set and used in the constructor.
        /// </summary>
        Rectangle imageRectangle;

        public PlayerSelectInstructionsNode()
        {
            // General position
            motion.Translation = new Vector3(BASE_X, BASE_Y, 0);

            // Base image
            imageRectangle = new Rectangle(TextureManager.Textures[IMAGE_TEXTURE], new Vector2(IMAGE_WIDTH, IMAGE_HEIGHT));
            addElement(imageRectangle);

            // Instruction texts
            var textMotion = new TextDrawProperties(TEXT_SCALE, Vector2.Zero, HorizontalAlignment.Center);
            
            // Continue Text
            BasicText text = new BasicText(BitmapFontManager.Fonts["GUI"], textMotion);
            // Each label gets its own translation through Motion, while the four share the centred
            // draw properties built above.
            text.Motion.Translation = new Vector3(CONTINUE_X, TEXT_Y, 0);
            text.Text = LanguageManager.Texts[CONTINUE_TEXT];
            addElement(text);

            // Sign in text
            text = new BasicText(BitmapFontManager.Fonts["GUI"], textMotion);
            text.Motion.Translation = new Vector3(SIGN_IN_X, TEXT_Y, 0);
            text.Text = LanguageManager.Texts[SIGN_IN_TEXT];
            addElement(text);

            // Select text
            text = new BasicText(BitmapFontManager.Fonts["GUI"], textMotion);
            text.Motion.Translation = new Vector3(SELECT_X, TEXT_Y, 0);
            text.Text = LanguageManager.Texts[SELECT_TEXT];
            addElement(text);

            // Cancel text
            text = new BasicText(BitmapFontManager.Fonts["GUI"], textMotion);
            text.Motion.Translation = new Vector3(CANCEL_X, TEXT_Y, 0);
            text.Text = LanguageManager.Texts[CANCEL_TEXT];
            addElement(text);

        }
    }
}
