/*
 * Settings menu that fills a language selector and two volume selectors from the layout. Each
 * choice is applied at once through selector callbacks, and the configuration is saved when the
 * player leaves through Back. A language change queues this same section again. A volume change
 * writes the Audio values and, for music, the MediaPlayer volume too when the game controls
 * playback. On each frame it sets settings presence and maps Back, B and Escape to the back
 * button.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using LanguageManager = Barrage.Language.LanguageManager;
using Keyboard = Barrage.Input.Keyboard;

using Barrage;
using Barrage.Global;
using Barrage.Scenes;
using Barrage.NewGUI;
using Barrage.NewGUI.Elements;
using Barrage.Items._2D;
using Barrage.Elements;
using Barrage.Shaders;

using LittleRacers.Config;
using LittleRacers.GUI;
using Barrage.Input;
using Barrage.Language;
using Barrage.Meshes.Text;
using LittleRacers.Items;

namespace LittleRacers.Sections
{
	internal class SettingsSection : GUISection
	{
		private GUISelector languageSelector;
		private GUISelector audioSelector, musicSelector;

		public override int Id
		{
			get { return (int)GameState.Settings; }
		}

		public SettingsSection()
			: base("Settings")
		{
			this.RegisterButtonEvent("BACK_BUTTON", 		this.BackButtonClick);

			FillLanguages();
			FillVolumes();
		}

		private void FillLanguages()
		{
			// The layout must hold GUISelector elements named LANGUAGE, AUDIO_VOLUME and
			// MUSIC_VOLUME; these casts throw for any other element type.
			languageSelector = (GUISelector) this.Layout.Elements["LANGUAGE"];
			int i = 0;
			int currentIndex = 0;
			// Option indices follow the order of AvailableLanguages, so SelectLanguage can index
			// the list by selection. currentIndex marks the current language and stays 0 if it is
			// not found.
			foreach (KeyValuePair<string, string> keyValue in LanguageManager.AvailableLanguages)
			{
				if (keyValue.Key == LanguageManager.Language)
				{
					currentIndex = i;
				}
				languageSelector.addOption(i++, keyValue.Value);
			}
			languageSelector.CurrentOption = currentIndex;
			languageSelector.OnInteraction += this.SelectLanguage;
		}

		private void SelectLanguage(string buttonId, int selection, string value)
		{
			// selection is the option index set in FillLanguages, which is the same as the
			// position in AvailableLanguages.
			LanguageManager.Language = LanguageManager.AvailableLanguages[selection].Key;
			// After the language is switched, this same section is queued as the next one, so
			// Settings is entered again with the new language.
			Engine.Game.NextGameSectionId = (int) GameState.Settings;
		}
		
		private void FillVolumes()
		{
			audioSelector = (GUISelector) this.Layout.Elements["AUDIO_VOLUME"];
			musicSelector = (GUISelector) this.Layout.Elements["MUSIC_VOLUME"];

			// Eleven options, 0 to 10, labelled 0 to 100 in steps of ten. Option i stands for a
			// volume of i times 0.1.
			for (int i = 0; i <= 10; ++i)
			{
				audioSelector.addOption(i, (i * 10).ToString());
				musicSelector.addOption(i, (i * 10).ToString());
			}
			
			// The cast truncates, so a stored volume of 0.75 selects option 7.
			audioSelector.CurrentOption = (int) (Audio.SoundVolume * 10);
			musicSelector.CurrentOption = (int) (Audio.MusicVolume * 10);
			
			audioSelector.OnInteraction += this.SetAudioVolume;
			musicSelector.OnInteraction += this.SetMusicVolume;
		}

		private void SetAudioVolume(string buttonId, int selection, string value)
		{
			Audio.SoundVolume = selection * 0.1f;
		}
		
		private void SetMusicVolume(string buttonId, int selection, string value)
		{
			Audio.MusicVolume = selection * 0.1f;
			// MediaPlayer volume is changed only when the game owns music playback, not while the
			// player's own music is playing.
			if (MediaPlayer.GameHasControl)
			{
				MediaPlayer.Volume = Audio.MusicVolume;
			}
		}

		// CALLBACKS //
		public void BackButtonClick(string buttonId, PlayerIndex whoPressed)
		{
			// Saving happens here on leaving; the selector callbacks do not save.
			GameConfig.SaveConfig();
			Engine.Game.NextGameSectionId = (int)GameState.HelpOptions;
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
			this.UnRegisterButtonEvent("BACK_BUTTON", 		this.BackButtonClick);
			
			base.Dispose();
		}

		public override void MainLoop()
		{
			foreach (SignedInGamer gamer in Gamer.SignedInGamers)
			{
				gamer.Presence.PresenceMode = GamerPresenceMode.ConfiguringSettings; 
			}

			PlayerIndex whoPressed;
			if (!Guide.IsVisible)
			{
				// The first call always runs, so whoPressed is set even when only Escape matched.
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
