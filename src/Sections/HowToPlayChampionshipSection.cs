/*
 * Last page of the how-to-play tutorial, about the championship. It shows three localized texts
 * with three images and goes back to the second tips page. Going forward leaves the tutorial for
 * the help and options menu. On each frame it sets tutorial presence for signed-in gamers.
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
	internal class HowToPlayChampionshipSection : GUISection
	{
		public override int Id
		{
			get { return (int) GameState.HowToPlay_Championship;}
		}
	
		public HowToPlayChampionshipSection()
			: base("HowToPlay_Championship")
		{
			// Texts and Textures use matching indices 0 to 2, one text for each image.
			LRGUIHowToPlay guiItem = new LRGUIHowToPlay(this.Layout);
			guiItem.Texts[0] = LanguageManager.Texts["HOW_TO_PLAY_CHAMPIONSHIP_0"];
			guiItem.Texts[1] = LanguageManager.Texts["HOW_TO_PLAY_CHAMPIONSHIP_1"];
			guiItem.Texts[2] = LanguageManager.Texts["HOW_TO_PLAY_CHAMPIONSHIP_2"];

			guiItem.Textures[0] = "GUI/HowToPlay/Championship_0";
			guiItem.Textures[1] = "GUI/HowToPlay/Championship_1";
			guiItem.Textures[2] = "GUI/HowToPlay/Championship_2";
			this.Layout.Add(guiItem);
		}
		
		private void GoBack()
		{
			Engine.Game.NextGameSectionId = (int) GameState.HowToPlay_Tips2;
		}
		
		private void GoForward()
		{
			Engine.Game.NextGameSectionId = (int) GameState.HelpOptions;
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
			
			// The back and forward checks run separately in the same frame. When both match,
			// GoForward runs last and its section id overwrites the one GoBack set.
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
