/*
 * A centered 900 by 100 text box, placed at y -200, that mirrors an LRGUILobbyChampionshipTimeLeft
 * element on every update. It is visible only while that element is active, and it shows a
 * localized prefix followed by a whole-number countdown.
 */
using Barrage.Items._2D;

using Barrage.Global;

using Barrage.Meshes;
using Barrage.Meshes.Text;

using LittleRacers.Sections;
using LittleRacers.GUI;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Barrage.Language;

namespace LittleRacers.Items
{
    class LobbyChampionshipTimeLeftItem : BasicTextBox
    {
        private const float SCALE = 1.0f;
        private const float SIZE_X = 900.0f;
        private const float SIZE_Y = 100.0f;

        private const float POS_X = 0.0f;
        private const float POS_Y = -200.0f;
        
        private LRGUILobbyChampionshipTimeLeft timeLeft;
        
        public LRGUILobbyChampionshipTimeLeft GUIItem
        {
            set
            {
                this.timeLeft = value;
            }
        }

        public LobbyChampionshipTimeLeftItem() : base(BitmapFontManager.Fonts["GUI"],
            new TextBoxDrawProperties(HorizontalAlignment.Center,
                                      new Vector2(SIZE_X,SIZE_Y),
                                      SCALE,
                                      VerticalAlignment.Center,
                                      Vector2.Zero))
        {
            this.motion.Translation = new Vector3(POS_X, POS_Y, 0.0f);
        }

        protected override void DoUpdate()
        {
            // GUIItem must be assigned before the first update, since timeLeft is read here with
            // no null check.
            this.Visible = this.timeLeft.Active;
            // TimeRemaining is truncated to int, divided by 1000 and incremented, so 2500 shows 3,
            // 999 shows 1, and exactly 2000 shows 3. For any value of 0 or more, the number shown
            // is at least 1.
            this.Text = LanguageManager.Texts["CHAMPIONSHIP_RESTART_TIME_LEFT"] + (((int)timeLeft.TimeRemaining) / 1000 + 1).ToString();
            base.DoUpdate();
        }
    }
}
