/*
 * A centered text box, placed 200 units below the origin, that shows the localized
 * race-in-progress message only while Multiplayer.JoinedInProgress is true.
 */
using Microsoft.Xna.Framework;
using Barrage.Items._2D;
using Barrage.Meshes.Text;
using Barrage.Language;
using LittleRacers.Logic;

namespace LittleRacers.Items
{
    class RaceInProgressItem : BasicTextBox
    {
		private const float SCALE = 1;
		private const float SIZE_X = 800;
		private const float SIZE_Y = 100;
		private const float POS_X = 0;
		private const float POS_Y = -200;
		
		public RaceInProgressItem() 
			: base(BitmapFontManager.Fonts["GUI"],
			new TextBoxDrawProperties(HorizontalAlignment.Center,
				new Vector2(SIZE_X, SIZE_Y),
				SCALE, VerticalAlignment.Center, Vector2.Zero))
        {
			motion.Translation = new Vector3(POS_X, POS_Y, 0);
            Text = LanguageManager.Texts["RACE_IN_PROGRESS"];
        }
		#region Update
        protected override void DoUpdate()
        {
            // Visibility is read again on every update, before the base update runs, so the box
            // shows or hides as soon as the flag changes.
            Visible = Multiplayer.JoinedInProgress;
            base.DoUpdate();
        }
		#endregion
    }
}
