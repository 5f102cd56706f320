/*
 * Tutorial page about tips. It shows three localized texts with three images. On each frame it
 * sets tutorial presence and moves back to the race page or forward to the second tips page, based
 * on gamepad or keyboard input.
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
	/// Tips page of how-to-play; it sits between the race page and the second tips page.
	/// </summary>
	internal class HowToPlayTipsSection : GUISection
	{
		public override int Id
		{
			get { return (int) GameState.HowToPlay_Tips;}
		}
	
		public HowToPlayTipsSection()
			: base("HowToPlay_Tips")
		{
			// Each text index matches the image at the same index.
			LRGUIHowToPlay guiItem = new LRGUIHowToPlay(this.Layout);
			guiItem.Texts[0] = LanguageManager.Texts["HOW_TO_PLAY_TIPS_0"];
			guiItem.Texts[1] = LanguageManager.Texts["HOW_TO_PLAY_TIPS_1"];
			guiItem.Texts[2] = LanguageManager.Texts["HOW_TO_PLAY_TIPS_2"];

			guiItem.Textures[0] = "GUI/HowToPlay/Tips_0";
			guiItem.Textures[1] = "GUI/HowToPlay/Tips_1";
			guiItem.Textures[2] = "GUI/HowToPlay/Tips_2";
			this.Layout.Add(guiItem);
		}
		
		private void GoBack()
		{
			Engine.Game.NextGameSectionId = (int) GameState.HowToPlay_Race;
		}
		
		private void GoForward()
		{
			Engine.Game.NextGameSectionId = (int) GameState.HowToPlay_Tips2;
		}
		
		public override void MainLoop()
		{
			foreach (SignedInGamer gamer in Gamer.SignedInGamers)
			{
				// Presence is set again on every frame, which covers gamers who sign in later.
				gamer.Presence.PresenceMode = GamerPresenceMode.TutorialMode; 
			}
			
			// Like the other pages, input is ignored while the Guide is open.
			if (!Guide.IsVisible && (Gamepad.AnyButtonPressed(Buttons.Back)
			||	Gamepad.AnyButtonReleased(Buttons.B)
			||	Gamepad.AnyStickPressed(Stick.Left, StickDirection.Left)
			||	Keyboard.Instance.KeyReleased(Keys.Escape)))
			{
				// Triggered by a Back press, a B release, the left stick pushed left or an Escape
				// release.
				GoBack();
			}
			
			if (!Guide.IsVisible && (Gamepad.AnyButtonReleased(Buttons.A)
			||	Gamepad.AnyButtonReleased(Buttons.Start)
			||	Gamepad.AnyStickPressed(Stick.Left, StickDirection.Right)
			||	Keyboard.Instance.KeyReleased(Keys.Enter)))
			{
				// Forward uses releases of A, Start and Enter, or the left stick pushed right.
				// Because it runs after the back check, it wins when both happen in one frame.
				GoForward();
			}
			
			base.MainLoop();
		}
	}
}
