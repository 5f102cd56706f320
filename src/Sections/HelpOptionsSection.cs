/*
 * Help and options menu that sends the player to other sections. The constructor ties six layout
 * buttons to callbacks, and Dispose removes the same handlers. Each callback only stores the next
 * section id, which the game switches to later. On each frame MainLoop marks signed-in gamers as
 * configuring settings and treats Back, B or Escape like the back button.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Keyboard = Barrage.Input.Keyboard;

using Barrage;
using Barrage.Global;
using Barrage.Scenes;
using Barrage.NewGUI;
using Barrage.NewGUI.Elements;
using Barrage.Items._2D;
using Barrage.Elements;
using Barrage.Shaders;

using LittleRacers;
using LittleRacers.Config;
using Barrage.Input;
using Barrage.Language;
using Barrage.Meshes.Text;
using LittleRacers.GUI;
using LittleRacers.Items;

namespace LittleRacers.Sections
{
	internal class HelpOptionsSection : GUISection
	{
		public override int Id
		{
			// The id is the GameState value cast to int, the same kind of value the callbacks
			// store in NextGameSectionId.
			get { return (int) GameState.HelpOptions;}
		}

		public HelpOptionsSection() : base("HelpOptions")
		{		
			//Register all buttons events
			this.RegisterButtonEvent("BACK_BUTTON", 			this.BackButtonClick);
			this.RegisterButtonEvent("SETTINGS_BUTTON", 		this.SettingsButtonClick);
			this.RegisterButtonEvent("HOW_TO_PLAY_BUTTON", 		this.HowToPlayButtonClick);
			this.RegisterButtonEvent("RECORDS_BUTTON", 			this.RecordsButtonClick);
			this.RegisterButtonEvent("TIPS_BUTTON", 			this.TipsButtonClick);
			this.RegisterButtonEvent("CREDITS_BUTTON", 			this.CreditsButtonClick);
		}

		// CALLBACKS //
		public void BackButtonClick(string buttonId, PlayerIndex whoPressed)
		{
			// The callbacks ignore both the button id and the player, so MainLoop can call this
			// one with an empty id.
			Engine.Game.NextGameSectionId = (int)GameState.MainMenu;
		}

		public void SettingsButtonClick(string buttonId, PlayerIndex whoPressed)
		{
			Engine.Game.NextGameSectionId = (int) GameState.Settings;
		}
		
		public void RecordsButtonClick(string buttonId, PlayerIndex whoPressed)
		{
			Engine.Game.NextGameSectionId = (int) GameState.Records;
		}
		
		public void HowToPlayButtonClick(string buttonId, PlayerIndex whoPressed)
		{
			Engine.Game.NextGameSectionId = (int) GameState.HowToPlay_Begin;
		}
		
		public void TipsButtonClick(string buttonId, PlayerIndex whoPressed)
		{
			Engine.Game.NextGameSectionId = (int) GameState.Tips;
		}

		public void CreditsButtonClick(string buttonId, PlayerIndex whoPressed)
		{
			Engine.Game.NextGameSectionId = (int) GameState.Credits;
		}
		
		protected override void initScenes()
		{
			base.initScenes();
		}
		
		protected override void initRenderProcesses()
		{
			base.initRenderProcesses();
		}

		public override void Dispose()
		{
			// Unregister all buttons events
			this.UnRegisterButtonEvent("BACK_BUTTON", 	this.BackButtonClick);
			this.UnRegisterButtonEvent("SETTINGS_BUTTON", 		this.SettingsButtonClick);
			this.UnRegisterButtonEvent("HOW_TO_PLAY_BUTTON", 	this.HowToPlayButtonClick);
			this.UnRegisterButtonEvent("RECORDS_BUTTON", 		this.RecordsButtonClick);
			this.UnRegisterButtonEvent("TIPS_BUTTON", 			this.TipsButtonClick);
			this.UnRegisterButtonEvent("CREDITS_BUTTON", 		this.CreditsButtonClick);
			
			base.Dispose();
		}

		public override void MainLoop()
		{
			foreach (SignedInGamer gamer in Gamer.SignedInGamers)
			{
				// Presence is set on every frame rather than once, so gamers who sign in while the
				// menu is open also get it.
				gamer.Presence.PresenceMode = GamerPresenceMode.ConfiguringSettings; 
			}
			
			PlayerIndex whoPressed;
			// Input is ignored while the Guide overlay is open.
			if (!Guide.IsVisible)
			{
				// Back reacts on press, while B and Escape react on release. The first call always
				// runs, so whoPressed is assigned even when only Escape matched.
				if (Gamepad.AnyButtonPressed(Buttons.Back, out whoPressed)
				||  Gamepad.AnyButtonReleased(Buttons.B, out whoPressed)
				||	Keyboard.Instance.KeyReleased(Keys.Escape))
				{
					this.BackButtonClick("", whoPressed);
				}
			}
			
			base.MainLoop();
		}
	}
}
