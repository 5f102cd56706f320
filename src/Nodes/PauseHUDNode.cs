/*
 * Builds a pause overlay from a start-screen image, with a localized resume line above it and a
 * quit line below it. The overlay is shown only while the given race reports Paused.
 */
using Barrage;
using Barrage.Global;
using Barrage.Items;
using Barrage.Items._2D;
using Barrage.Language;
using Barrage.Meshes.Text;
using Barrage.Elements;
using Microsoft.Xna.Framework;
using Barrage.Textures;
using LittleRacers.Logic;
using Rectangle = Barrage.Items._2D.Rectangle;

namespace LittleRacers.Nodes
{
    class PauseHUDNode : Node
    {
        private const string START_TEXTURE = "HUD/StartScreen";
        const float ICON_X = -100;
        const float ICON_Y = 0;
        const float ICON_SIZE_X = 128;
        const float ICON_SIZE_Y = 256;
        const float TEXT_X = 0;
        const float UPPER_TEXT_Y = 70;
        const float LOWER_TEXT_Y = -75;
        /// <summary>
        /// Race whose Paused flag decides the overlay's visibility on each update.
        /// </summary>
        Race race;

        public PauseHUDNode(Race race)
        {
            this.race = race;
            Item image = new Rectangle(TextureManager.Textures[START_TEXTURE], 
                new Vector2(ICON_SIZE_X, ICON_SIZE_Y));
            image.Motion.Translation = new Vector3(ICON_X, ICON_Y, 0);
            addElement(image);

            BasicText text = new BasicText(BitmapFontManager.Fonts["GUI"]);
            text.Text = LanguageManager.Texts["START_MENU_RESUME"];
            text.Motion.Translation = new Vector3(TEXT_X, UPPER_TEXT_Y, 0);
            addElement(text);
            // The same variable is reused for the quit line, after the resume line has already
            // been passed to addElement.
            text = new BasicText(BitmapFontManager.Fonts["GUI"]);
            text.Text = LanguageManager.Texts["START_MENU_QUIT"];
            text.Motion.Translation = new Vector3(TEXT_X, LOWER_TEXT_Y, 0);
            addElement(text);
        }

        protected override void DoUpdate()
        {
            // Polled every update, so pausing or resuming the race shows or hides the overlay
            // without any event wiring.
            Visible = race.Paused;
            base.DoUpdate();
        }
    }
}
