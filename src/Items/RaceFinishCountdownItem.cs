/*
 * HUD countdown that shows the finish time left in whole seconds, visible only while the race is
 * in the LastLapFinished state, drawn with the HUD font and shader.
 */
using Microsoft.Xna.Framework;
using Barrage.Items._2D;
using Barrage.Meshes.Text;
using Barrage.Items;
 
using LittleRacers.Logic;
using LittleRacers.Shaders;
using Barrage.Global;
using Barrage.Language;

namespace LittleRacers.Items
{
	internal class RaceFinishCountdownItem : BasicTextBox
	{
		private const float SIZE_X = 400;
		private const float SIZE_Y = 100;
		private const float TEXT_SCALE = 1f;
		
		private const float BASE_X = 0;
		private const float BASE_Y = 50;
		
		private Race race;
		
		public RaceFinishCountdownItem(Race race)
			: base(
				BitmapFontManager.Fonts["HUD"],
				new TextBoxDrawProperties(
					HorizontalAlignment.Center,
					new Vector2(SIZE_X, SIZE_Y),
					TEXT_SCALE,
					VerticalAlignment.Center,
					Vector2.Zero
				)
			)
		{
			this.Mesh.Shader = HUDShader.Instance;
			this.race = race;
			// Centred horizontally and BASE_Y units above the bottom of the back buffer; at
			// 1280x720 this gives (640, 670). The position is computed only once, here.
			Motion.Translation = new Vector3(Engine.BackBufferWidth * .5f, Engine.BackBufferHeight - BASE_Y, 0);
		}
		
		protected override void DoUpdate()
		{
			this.Visible = this.race.RaceState == RaceState.LastLapFinished;
			
			// The text is refreshed only while visible, so a hidden item keeps its last string.
			if (this.Visible)
			{
				// FinishTimeLeft is in milliseconds; integer division shows whole seconds, e.g. 4500
				// shows 4.
				this.Text = string.Format(LanguageManager.Texts["RACE_TIME_REMAINING: {0}"], this.race.FinishTimeLeft / 1000);
			}
			
			base.DoUpdate();
		}
	}
}
