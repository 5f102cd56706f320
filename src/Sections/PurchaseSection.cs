/*
 * Upsell screen for the trial game. It shows a background chosen by the current language, sends
 * Back, B or Escape to the main menu, and starts a purchase through the Guide marketplace on X, A
 * or Enter. At the start of each frame it sends the player to the main menu once trial mode has
 * ended.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Buttons = Microsoft.Xna.Framework.Input.Buttons;
using Keys = Microsoft.Xna.Framework.Input.Keys;

using Barrage;
using Barrage.Global;
using Barrage.Scenes;
using Barrage.NewGUI;
using Barrage.Input;
using Barrage.NewGUI.Elements;
using Barrage.Language;

namespace LittleRacers.Sections
{
	internal class PurchaseSection : GUISection
	{
		public override int Id
		{
			get { return (int) GameState.Purchase;}
		}
		
		public PurchaseSection() : base("Purchase")
		{
			GUIBackground background = new GUIBackground(Layout);
			// One upsell image is needed for each value of LanguageManager.Language.
			background.Texture = "GUI/Upsell_" + LanguageManager.Language;
			Layout.Add(background);
		}
		
		private void GoBack()
		{
			Engine.Game.NextGameSectionId = (int) GameState.MainMenu;
		}
		
		private void Buy(PlayerIndex pressed)
		{
			bool allowed = false;
			// A purchase needs a signed-in gamer on the controller that pressed, with the purchase
			// privilege. Otherwise an error box is shown instead of the marketplace.
			SignedInGamer gamer = Gamer.SignedInGamers[pressed];
			if (gamer != null && gamer.Privileges.AllowPurchaseContent)
			{
				Guide.ShowMarketplace(pressed);
				allowed = true;
			}
			
			// The error box opens only when the Guide is not already showing.
			if (!allowed && !Guide.IsVisible)
			{
				Guide.BeginShowMessageBox(
					pressed,
					LanguageManager.Texts["ERROR_PURCHASE_TITLE"],
					LanguageManager.Texts["ERROR_PURCHASE"],
					new string[]{LanguageManager.Texts["OK"]},
					0,
					MessageBoxIcon.Error,
					MessageBoxEnd,
					null
					);
			}
		}
		
		/// <summary>
		/// The box only informs the player and offers a single OK button, so the callback has
		/// nothing to do.
		/// </summary>
		private void MessageBoxEnd(System.IAsyncResult ar)
		{
		}
		
		public override void MainLoop()
		{
			// Outside trial mode the player is sent back, but the rest of the frame still runs.
			if (!Guide.IsTrialMode)
			{
				GoBack();
			}
			foreach (SignedInGamer gamer in Gamer.SignedInGamers)
			{
				gamer.Presence.PresenceMode = GamerPresenceMode.TutorialMode; 
			}

			if (!Guide.IsVisible)
			{
				if (Gamepad.AnyButtonPressed(Buttons.Back)
				||	Gamepad.AnyButtonReleased(Buttons.B)
				||	Keyboard.Instance.KeyReleased(Keys.Escape))
				{
					GoBack();
				}
			}
			
			PlayerIndex pressed;
			if (!Guide.IsVisible)
			{
				// pressed comes from the first call, which always runs, so an Enter press buys for
				// the player that call reported.
				if (Gamepad.AnyButtonPressed(Buttons.X, out pressed)
				||	Gamepad.AnyButtonReleased(Buttons.A, out pressed)
				||	Keyboard.Instance.KeyReleased(Keys.Enter))
				{
					Buy(pressed);
				}
			}
			
			base.MainLoop();
		}
	}
}
