/*
 * A centred, bottom-aligned text box that mirrors an LRGUIErrorMessage, copying its visibility and
 * text on each update. GUIItem must be set before the first update, because DoUpdate reads the
 * message with no null check.
 */
using Barrage.Items;
using Barrage.Meshes.Text;
using Microsoft.Xna.Framework;

namespace LittleRacers.Items
{
    class ErrorMessageItem : Barrage.Items._2D.BasicTextBox
    {
        private const float SCALE = .7f;
        private const float SIZE_X = 900f;
        private const float SIZE_Y = 500f;
        private const float POS_X = 0f;
        private const float POS_Y = -50f;

        private GUI.LRGUIErrorMessage message;

        public ErrorMessageItem() : base(Barrage.Meshes.Text.BitmapFontManager.Fonts["GUI"],
            new TextBoxDrawProperties(HorizontalAlignment.Center, new Vector2(SIZE_X, SIZE_Y), SCALE,
            VerticalAlignment.Bottom, Vector2.Zero))
        {
            // The box is placed 50 units below the origin.
            this.motion.Translation = new Vector3(POS_X, POS_Y, 0f);
        }

        public GUI.LRGUIErrorMessage GUIItem
        {
            set { message = value; }
        }

        protected override void DoUpdate()
        {
            Visible = message.Visible;
            Text = message.Text;

            base.DoUpdate();
        }
    }
}
