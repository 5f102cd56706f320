/*
 * Text box that mirrors an LRGUIMessage on screen: every update copies the message's visibility
 * and text before the base update runs, so changes to the message show on that frame.
 */
using Microsoft.Xna.Framework;
using Barrage.Items._2D;
using Barrage.Meshes.Text;
using Barrage.Language;

using LittleRacers.GUI;

namespace LittleRacers.Items
{
	internal class MessageItem : BasicTextBox
	{
		private const float SCALE = 1f;
		private const float SIZE_X = 800f;
		private const float SIZE_Y = 500f;
		private const float POS_X = 0;
		private const float POS_Y = 50f;
		
		private LRGUIMessage message;
		
		public LRGUIMessage GUIItem
		{
			set { this.message = value; }
		}
		
		public MessageItem() : base(
			BitmapFontManager.Fonts["GUI"],
			new TextBoxDrawProperties(
	            HorizontalAlignment.Center,
	            new Vector2(SIZE_X, SIZE_Y),
				SCALE,
				VerticalAlignment.Center,
	            Vector2.Zero
			)
			)
		{
			motion.Translation = new Vector3(POS_X, POS_Y, 0);
		}
		
		/// <summary>
		/// GUIItem must be set before the first update, because the message is read here without a
		/// null check.
		/// </summary>
		protected override void DoUpdate()
		{
			this.Visible = this.message.Visible;
			this.Text = this.message.Text;
			base.DoUpdate();
		}
	}
}
