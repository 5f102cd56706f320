/*
 * A centred text box that mirrors an LRGUITimeLeft element. On each update it is visible only
 * while that element is active, and it shows the remaining time as whole seconds plus one.
 */
using Barrage.Meshes.Text;
using Barrage.Items._2D;
using Microsoft.Xna.Framework;
using LittleRacers.GUI;

namespace LittleRacers.Items
{
    class TimeLeftItem : BasicTextBox
    {
        const float SCALE = 1.5f;

        const float SIZE_X = 200f;
        const float SIZE_Y = 200f;
        const float POS_X = 0f;
        const float POS_Y = 0f;

        LRGUITimeLeft timeLeft;

        public TimeLeftItem()
            : base(Barrage.Meshes.Text.BitmapFontManager.Fonts["GUI"], new TextBoxDrawProperties(HorizontalAlignment.Center, new Vector2(SIZE_X, SIZE_Y), SCALE, VerticalAlignment.Center, Vector2.Zero))
        {
            motion.Translation = new Vector3(POS_X, POS_Y, 0f);
        }

        /// <summary>
        /// Must be set before the first update, because DoUpdate reads timeLeft with no null check.
        /// </summary>
        public LRGUITimeLeft GUIItem
        {
            set
            {
                this.timeLeft = value;
            }
        }

        protected override void DoUpdate()
        {
            Visible = timeLeft.Active;

            // Integer division then plus one. 2500 shows 3, exactly 2000 also shows 3, and
            // anything from 0 to 999 shows 1.
            Text = ((int)timeLeft.TimeRemaining / 1000 + 1).ToString();

            base.DoUpdate();
        }
    }
}
