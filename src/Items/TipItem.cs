/*
 * Text box that shows a loading tip, centred in an 800 by 500 area placed 100 units below the
 * origin. Each update copies the text of the assigned LRGUILoadingTip before the base update runs,
 * so GUIItem must be set before the first update.
 */
namespace LittleRacers.Items
{
    using Barrage.Elements;
    using Barrage.Items._2D;
    using Barrage.Language;
    using Barrage.Meshes.Text;
    using LittleRacers.GUI;
    using Microsoft.Xna.Framework;

    internal class TipItem : BasicTextBox
    {
        private const float SCALE = 1f;
        private const float SIZE_X = 800f;
        private const float SIZE_Y = 500f;
        private const float POS_X = 0f;
        private const float POS_Y = -100f;

        private LRGUILoadingTip message;
        public LRGUILoadingTip GUIItem { set { message = value; } }

        public TipItem()
            : base(BitmapFontManager.Fonts["GUI"], new TextBoxDrawProperties(HorizontalAlignment.Center, new Vector2(SIZE_X, SIZE_Y), SCALE, VerticalAlignment.Center, Vector2.Zero))
        {
            this.motion.Translation = new Vector3(POS_X, POS_Y, 0);
        }

        protected override void DoUpdate()
        {
            this.Text = message.Text;
            base.DoUpdate();
        }
    }
}
