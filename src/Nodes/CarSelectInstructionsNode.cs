/*
 * Builds the controller instructions bar for the car select screen: a 1280x128 background image
 * and localised labels. Everything is placed once in the constructor and never changed. The node
 * sits at y -270, and every label is positioned relative to it. The first five label columns share
 * one row, and the last two columns each hold two labels stacked one above the other.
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
    class CarSelectInstructionsNode : Node
    {
        #region Constants

        /// <summary>
        /// Node position. All child elements are offset from it.
        /// </summary>
        private const float BASE_X = 0;
        private const float BASE_Y = -270;

        private const float IMAGE_WIDTH = 1280;
        private const float IMAGE_HEIGHT = 128;
        private const string IMAGE_TEXTURE = "GUI/CarSelect_Instructions";

        /// <summary>
        /// Vertical position of the labels that share a single row.
        /// </summary>
        private const float TEXT_Y = 3;

        private const float TEXT_WIDTH = 130;
        private const float TEXT_HEIGHT = 64;

        /// <summary>
        /// Left edges of the label columns. Each box is centred at its left edge plus half of
        /// TEXT_WIDTH.
        /// </summary>
        private const float CLASS_X = -448;
        private const float CAR_X = -288;
        private const float MAIN_COLOR_X = -125;
        private const float SECONDARY_COLOR_X = 20;
        private const float ROTATE_X = 210;
        private const float SELECT_X = 335;
        private const float CANCEL_X = 460;
        
        private const float TEXT_SCALE = 0.5f;

        /// <summary>
        /// Rows for the two-label columns, 23 units below and above the node centre.
        /// </summary>
        private const float LOWER_Y = -23;
        private const float UPPER_Y = 23;

        private const string CLASS_TEXT = "CAR_CLASS";
        private const string CAR_TEXT = "CAR";
        private const string MAIN_COLOR_TEXT = "MAIN_COLOR";
        private const string SECONDARY_COLOR_TEXT = "SECONDARY_COLOR";
        private const string ROTATE_TEXT = "ROTATE";
        private const string PATTERN_TEXT = "PATTERN";
        private const string RANDOM_TEXT = "RANDOM";
        private const string SELECT_TEXT = "READY";
        private const string CANCEL_TEXT = "NOT_READY";

        #endregion Constants

        #region Fields

        Rectangle imageRectangle;

        #endregion Fields

        public CarSelectInstructionsNode()
            : base()
        {
            Motion.Translation = new Vector3(BASE_X, BASE_Y, 0);

            imageRectangle = new Rectangle(TextureManager.Textures[IMAGE_TEXTURE], new Vector2(IMAGE_WIDTH, IMAGE_HEIGHT));
            addElement(imageRectangle);

            // One set of draw properties is shared by every label: left-aligned text in a 130x64
            // box at half scale, centred vertically.
            TextBoxDrawProperties props = new TextBoxDrawProperties(HorizontalAlignment.Left, new Vector2(TEXT_WIDTH, TEXT_HEIGHT), TEXT_SCALE, VerticalAlignment.Center);



            BasicTextBox textBox;

            textBox = new BasicTextBox(BitmapFontManager.Fonts["GUI"], props);
            // The box centre is the left edge plus half the width, so the class label sits at -448
            // + 65 = -383.
            textBox.Motion.Translation = new Vector3(CLASS_X + TEXT_WIDTH / 2f, TEXT_Y, 0);
            textBox.Text = LanguageManager.Texts[CLASS_TEXT];
            addElement(textBox);

            textBox = new BasicTextBox(BitmapFontManager.Fonts["GUI"], props);
            textBox.Motion.Translation = new Vector3(CAR_X + TEXT_WIDTH / 2f, TEXT_Y, 0);
            textBox.Text = LanguageManager.Texts[CAR_TEXT];
            addElement(textBox);

            textBox = new BasicTextBox(BitmapFontManager.Fonts["GUI"], props);
            textBox.Motion.Translation = new Vector3(MAIN_COLOR_X + TEXT_WIDTH / 2f, TEXT_Y, 0);
            textBox.Text = LanguageManager.Texts[MAIN_COLOR_TEXT];
            addElement(textBox);

            textBox = new BasicTextBox(BitmapFontManager.Fonts["GUI"], props);
            textBox.Motion.Translation = new Vector3(SECONDARY_COLOR_X + TEXT_WIDTH / 2f, TEXT_Y, 0);
            textBox.Text = LanguageManager.Texts[SECONDARY_COLOR_TEXT];
            addElement(textBox);

            textBox = new BasicTextBox(BitmapFontManager.Fonts["GUI"], props);
            textBox.Motion.Translation = new Vector3(ROTATE_X + TEXT_WIDTH / 2f, TEXT_Y, 0);
            textBox.Text = LanguageManager.Texts[ROTATE_TEXT];
            addElement(textBox);


            // Ready and not ready take the upper row of the last two columns.
            textBox = new BasicTextBox(BitmapFontManager.Fonts["GUI"], props);
            textBox.Motion.Translation = new Vector3(SELECT_X + TEXT_WIDTH / 2f, UPPER_Y, 0);
            textBox.Text = LanguageManager.Texts[SELECT_TEXT];
            addElement(textBox);

            textBox = new BasicTextBox(BitmapFontManager.Fonts["GUI"], props);
            textBox.Motion.Translation = new Vector3(CANCEL_X + TEXT_WIDTH / 2f, UPPER_Y, 0);
            textBox.Text = LanguageManager.Texts[CANCEL_TEXT];
            addElement(textBox);


            // Pattern and random take the lower row of those same two columns.
            textBox = new BasicTextBox(BitmapFontManager.Fonts["GUI"], props);
            textBox.Motion.Translation = new Vector3(SELECT_X + TEXT_WIDTH / 2f, LOWER_Y, 0);
            textBox.Text = LanguageManager.Texts[PATTERN_TEXT];
            addElement(textBox);

            textBox = new BasicTextBox(BitmapFontManager.Fonts["GUI"], props);
            textBox.Motion.Translation = new Vector3(CANCEL_X + TEXT_WIDTH / 2f, LOWER_Y, 0);
            textBox.Text = LanguageManager.Texts[RANDOM_TEXT];
            addElement(textBox);
        }
    }
}
