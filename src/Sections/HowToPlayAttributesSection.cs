/*
 * One page of the how-to-play tutorial. It builds an LRGUIHowToPlay with three localized texts and
 * three images. On each frame it sets tutorial presence for signed-in gamers and turns gamepad or
 * keyboard input into a move to the next or previous page.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Buttons = Microsoft.Xna.Framework.Input.Buttons;
using Keys = Microsoft.Xna.Framework.Input.Keys;

using Barrage.Global;
using Barrage.Input;
using Barrage.NewGUI;
using Barrage.NewGUI.Elements;
using Barrage.Language;
using Barrage.Meshes.Text;
using Barrage.Scenes;


using LittleRacers.GUI;

namespace LittleRacers.Sections
{
	/// <summary>
	/// Attributes page of how-to-play; it leads back to Cars and forward to Race.
	/// </summary>
	internal class HowToPlayAttributesSection : GUISection
	{
		public override int Id
		{
			get { return (int) GameState.HowToPlay_Attributes;}
		}
	
		public HowToPlayAttributesSection()
			: base("HowToPlay_Attributes")
		{
			LRGUIHowToPlay guiItem = new LRGUIHowToPlay(this.Layout);
			// Texts and Textures share indices, pairing text 0 with image 0, and so on.
			guiItem.Texts[0] = LanguageManager.Texts["HOW_TO_PLAY_ATTRIBUTES_0"];
			guiItem.Texts[1] = LanguageManager.Texts["HOW_TO_PLAY_ATTRIBUTES_1"];
			guiItem.Texts[2] = LanguageManager.Texts["HOW_TO_PLAY_ATTRIBUTES_2"];

			guiItem.Textures[0] = "GUI/HowToPlay/Attributes_0";
			guiItem.Textures[1] = "GUI/HowToPlay/Attributes_1";
			guiItem.Textures[2] = "GUI/HowToPlay/Attributes_2";
			this.Layout.Add(guiItem);
		}
		
		private void GoBack()
		{
			Engine.Game.NextGameSectionId = (int) GameState.HowToPlay_Cars;
		}
		
		private void GoForward()
		{
			Engine.Game.NextGameSectionId = (int) GameState.HowToPlay_Race;
		}
		
		public override void MainLoop()
		{
			foreach (SignedInGamer gamer in Gamer.SignedInGamers)
			{
				gamer.Presence.PresenceMode = GamerPresenceMode.TutorialMode; 
			}
			
			if (!Guide.IsVisible)
			{
				// A Back press, a B release, the left stick pushed left or an Escape release goes
				// back.
				if (Gamepad.AnyButtonPressed(Buttons.Back)
				||	Gamepad.AnyButtonReleased(Buttons.B)
				||	Gamepad.AnyStickPressed(Stick.Left, StickDirection.Left)
				||	Keyboard.Instance.KeyReleased(Keys.Escape))
				{
					GoBack();
				}
			}
			
			// The forward check runs in the same frame after the back check. If both match,
			// GoForward runs last, and since NextGameSectionId is simply overwritten, the page
			// moves forward.
			if (!Guide.IsVisible)
			{
				if (Gamepad.AnyButtonReleased(Buttons.A)
				||	Gamepad.AnyButtonReleased(Buttons.Start)
				||	Gamepad.AnyStickPressed(Stick.Left, StickDirection.Right)
				||	Keyboard.Instance.KeyReleased(Keys.Enter))
				{
					GoForward();
				}
			}
			
			base.MainLoop();
		}
	}
}
