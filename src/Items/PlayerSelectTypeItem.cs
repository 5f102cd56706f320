/*
 * Shows one centred line of text that names the kind of profile the player-select screen accepts.
 * Each update reads the type from the LRGUIPlayerSelectType element set through GUIItem. The box
 * is 900 by 100 units, sits 200 units below the origin, and takes its text from the language
 * tables.
 */
#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Barrage.Elements;
using Barrage.Items._2D;
using Barrage.Global;
using Barrage.Global.Timer;
using Barrage.Meshes.Text;
using Barrage.Language;
using LittleRacers.GUI;
using LittleRacers.Logic;

#endregion

namespace LittleRacers.Items
{
    class PlayerSelectTypeItem : BasicTextBox
    {
        private const float SCALE = 1f;
        private const float SIZE_X = 900f;
        private const float SIZE_Y = 100f;
        private const float POS_X = 0;
        private const float POS_Y = -200f;

        private LRGUIPlayerSelectType guiItem;
        public LRGUIPlayerSelectType GUIItem
        {
            set { guiItem = value; }
        }

        public PlayerSelectTypeItem() :
            base(BitmapFontManager.Fonts["GUI"],
                    new TextBoxDrawProperties(HorizontalAlignment.Center, new Vector2(SIZE_X, SIZE_Y), SCALE, VerticalAlignment.Center, Vector2.Zero))
        {
            motion.Translation = new Vector3(POS_X, POS_Y, 0f);
        }

        protected override void DoUpdate()
        {
            // GUIItem must be set before the first update, because guiItem is read without a null
            // check. PlayerTypes.All hides the box. Any value not listed here leaves Visible and
            // Text as they were.
            switch (guiItem.PlayerType)
            {
                case PlayerTypes.All:
                    Visible = false;
                    break;

                case PlayerTypes.SignedIn:
                    Visible = true;
                    Text = LanguageManager.Texts["SIGNED_IN_PROFILES"];
                    break;

                // Invited players see the same text as Live-enabled ones.
                case PlayerTypes.LiveEnabled:
                case PlayerTypes.Invited:
                    Visible = true;
                    Text = LanguageManager.Texts["LIVE_ENABLED_PROFILES"];
                    break;
            }
            base.DoUpdate();
        }
    }
}
