/*
 * A centered 800 by 500 text box at the origin. Before the base update, it copies the text of its
 * LRGUITipBrowser element on every update, so the displayed tip follows whatever that element
 * currently holds.
 */
using Barrage.Items._2D;

using Barrage.Global;

using Barrage.Meshes;
using Barrage.Meshes.Text;

using LittleRacers.Sections;
using LittleRacers.GUI;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LittleRacers.Items
{
    class TipBrowserItem : BasicTextBox
    {
        private const float SCALE = 1.0f;
        private const float SIZE_X = 800.0f;
        private const float SIZE_Y = 500.0f;

        private const float POS_X = 0.0f;
        private const float POS_Y = 0.0f;

        private LRGUITipBrowser message;
        public LRGUITipBrowser GUIItem
        {
            set
            {
                this.message = value;
            }
        }

        public TipBrowserItem() : base(BitmapFontManager.Fonts["GUI"],
            new TextBoxDrawProperties(HorizontalAlignment.Center,
                                      new Vector2(SIZE_X,
                                                  SIZE_Y),
                                      SCALE,
                                      VerticalAlignment.Center,
                                      Vector2.Zero))
        {
            this.motion.Translation = new Vector3(POS_X, POS_Y, 0.0f);
        }

        protected override void DoUpdate()
        {
            // GUIItem must be assigned before the first update. The copy runs every frame, so the
            // element does not need to signal changes.
            this.Text = message.Text;

            base.DoUpdate();
        }
    }
}
