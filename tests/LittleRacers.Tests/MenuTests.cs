/*
 * Plays the game's menus from start to finish through Play, which starts the game on a fresh
 * storage folder and advances it frame by frame from typed pad commands. Each test then checks the
 * section name, texts and selection that the screen recorded. Each test owns a Play in a using
 * block, so its Dispose resets sign-ins, trial mode, multiplayer and the storage folder before the
 * next test. Navigation follows one pattern: Press walks the selection down to a button and
 * presses A, Until waits for a section, and Type sends commands such as "a", "b" or "left".
 */
using System;
using System.IO;
using System.Xml;
using Barrage;
using Barrage.Global;
using Barrage.Language;
using LittleRacers.GUI;
using LittleRacers.Logic;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace LittleRacers.Tests
{
    /// <summary>
    /// The menus, played with the typed commands from the start of the program.
    /// </summary>
    public class MenuTests
    {
        [Fact]
        public void StartShowsSplashesThenMainMenuAndExitEnds()
        {
            using (Play play = new Play())
            {
                // Until allows up to 20 seconds of game time, which is 1200 frames at 60 per
                // second, for each section in turn, so both splash screens must show in this order
                // before the main menu.
                play.Until("LorreviaSplashSection");
                play.Until("LittleRacersSplashSection");
                play.Until("MainMenuSection");
                // The whole list must match exactly and in this order, so adding, renaming or
                // reordering a main menu button breaks this assertion.
                Assert.Equal(new[] { "MAIN MENU", "QUICK RACE", "CUSTOM RACE", "CHAMPIONSHIP", "MULTIPLAYER", "HELP & OPTIONS", "UNLOCK FULL GAME", "EXIT" }, play.Texts);
                // No config yet: the defaults are applied.
                Assert.Equal(0.9f, Audio.SoundVolume, 3);
                // The third argument compares to three decimal places, which absorbs float
                // rounding in the stored volumes.
                Assert.Equal(1f, Audio.MusicVolume, 3);
                // Press reaches EXIT_BUTTON only if it lies within twelve downward moves of the
                // current selection.
                play.Press("EXIT_BUTTON");
                Assert.Equal(GameState.Finished, play.Game.State);
            }
        }

        [Fact]
        public void HelpAndOptionsAndBack()
        {
            // ToMainMenu returns the same Play, so the game is still disposed when the using block
            // ends.
            using (Play play = new Play().ToMainMenu())
            {
                play.Press("HELP_OPTIONS_BUTTON");
                play.Until("HelpOptionsSection");
                Assert.Equal(new[] { "HELP & OPTIONS", "SETTINGS", "HOW TO PLAY", "TIPS", "RECORDS", "CREDITS", "BACK" }, play.Texts);
                // Typing b goes back without selecting the BACK button.
                play.Type("b");
                play.Until("MainMenuSection");
            }
        }

        [Fact]
        public void SettingsChangeAtOnceAndAreSavedAndReadBack()
        {
            using (Play play = new Play().ToMainMenu())
            {
                play.Press("HELP_OPTIONS_BUTTON");
                play.Press("SETTINGS_BUTTON");
                play.Until("SettingsSection");
                // At 100 the music row shows only the left arrow, because it cannot go higher.
                Assert.Contains("MUSIC VOLUME: < 100", play.Texts);
                play.Press("AUDIO_VOLUME");
                // Three left steps take the sound volume from its default of 0.9 down to 0.6, so
                // each step is 0.1, and the change applies at once without leaving the screen.
                play.Type("left", "left", "left");
                Assert.Equal(0.6f, Audio.SoundVolume, 3);
                play.Press("MUSIC_VOLUME");
                play.Type("left");
                // One left step takes music from 1.0 to 0.9, and the row then shows both arrows.
                Assert.Equal(0.9f, Audio.MusicVolume, 3);
                Assert.Contains("MUSIC VOLUME: < 90 >", play.Texts);
                // Two ups move from the music row to the language row, and right switches from
                // English to Spanish. Two extra frames let the screen redraw in the new language.
                play.Type("up", "up", "right");
                play.Frames(2);
                Assert.Equal("es", LanguageManager.Language);
                Assert.Contains("VOLUMEN DE MÚSICA: < 90 >", play.Texts);
                play.Type("b");
                play.Until("HelpOptionsSection");
                // The previous menu is already translated when it comes back, so a language change
                // takes effect at once and not on restart.
                Assert.Contains("AJUSTES", play.Texts);

                XmlDocument config = new XmlDocument();
                // Leaving the settings screen has already written config.xml under the storage
                // folder. The volume is parsed with the invariant culture, so the decimal point
                // reads the same on any machine.
                config.Load(Path.Combine(play.Storage, "LittleRacers", "config.xml"));
                XmlNode settings = config.SelectSingleNode("DATA/SETTINGS");
                Assert.Equal("es", settings.Attributes["language"].Value);
                Assert.Equal(0.9f, float.Parse(settings.Attributes["music_volume"].Value, System.Globalization.CultureInfo.InvariantCulture), 3);
                // The first game is disposed before a second Play starts on the same storage
                // folder, so the second start has to read the saved file.
                play.Game.Dispose();
                using (Play again = new Play(play.Storage).ToMainMenu())
                {
                    // Both volumes and the language come back from the file, and the main menu
                    // shows its exit button in Spanish.
                    Assert.Equal("es", LanguageManager.Language);
                    Assert.Equal(0.6f, Audio.SoundVolume, 3);
                    Assert.Equal(0.9f, Audio.MusicVolume, 3);
                    Assert.Contains("SALIR", again.Texts);
                }
            }
        }

        [Fact]
        public void HowToPlayPagesGoForwardAndBack()
        {
            // Seven pages in order, each matched by index to the GameState it must report.
            string[] pages = { "HowToPlayBeginSection", "HowToPlayCarsSection", "HowToPlayAttributesSection", "HowToPlayRaceSection",
                "HowToPlayTipsSection", "HowToPlayTips2Section", "HowToPlayChampionshipSection" };
            GameState[] states = { GameState.HowToPlay_Begin, GameState.HowToPlay_Cars, GameState.HowToPlay_Attributes,
                GameState.HowToPlay_Race, GameState.HowToPlay_Tips, GameState.HowToPlay_Tips2, GameState.HowToPlay_Championship };
            using (Play play = new Play().ToMainMenu())
            {
                play.Press("HELP_OPTIONS_BUTTON");
                play.Press("HOW_TO_PLAY_BUTTON");
                // First pass: a moves forward one page at a time, and a on the last page returns
                // to Help & Options.
                foreach (string page in pages)
                {
                    play.Until(page);
                    Assert.NotEmpty(play.Texts);
                    // Each page reports its own id.
                    Assert.Equal(states[Array.IndexOf(pages, page)], play.Game.State);
                    play.Type("a");
                }
                play.Until("HelpOptionsSection");
                play.Press("HOW_TO_PLAY_BUTTON");
                // Second pass: right moves forward exactly as a does, out through the last page as
                // well.
                foreach (string page in pages)
                {
                    play.Until(page);
                    play.Type("right");
                }
                play.Until("HelpOptionsSection");
                play.Press("HOW_TO_PLAY_BUTTON");
                play.Until(pages[0]);
                // Two rights reach the third page and left goes back one. b also steps back, and b
                // on the first page leaves to Help & Options.
                play.Type("right", "right");
                play.Until(pages[2]);
                play.Type("left");
                play.Until(pages[1]);
                play.Type("b");
                play.Until(pages[0]);
                play.Type("b");
                play.Until("HelpOptionsSection");
            }
        }

        [Fact]
        public void CreditsBothPagesAndTips()
        {
            using (Play play = new Play().ToMainMenu())
            {
                play.Press("HELP_OPTIONS_BUTTON");
                play.Press("CREDITS_BUTTON");
                play.Until("CreditsSection");
                // On the first credits page a opens the second page and b returns from it. On the
                // second page a leaves to Help & Options.
                play.Type("a");
                play.Until("Credits2Section");
                Assert.Equal(GameState.Credits2, play.Game.State);
                play.Type("b");
                play.Until("CreditsSection");
                play.Type("a");
                play.Until("Credits2Section");
                play.Type("a");
                play.Until("HelpOptionsSection");

                play.Press("TIPS_BUTTON");
                play.Until("TipsSection");
                // The tip on screen is found by matching every drawn text against all known tip
                // texts. After a, a different tip must be showing.
                string tip = play.Texts.Find(t => Array.IndexOf(TipTexts(), t) >= 0);
                Assert.NotNull(tip);
                play.Type("a");
                string next = play.Texts.Find(t => Array.IndexOf(TipTexts(), t) >= 0);
                Assert.NotNull(next);
                Assert.NotEqual(tip, next);
                play.Type("b");
                play.Until("HelpOptionsSection");
            }
        }

        private static string[] TipTexts()
        {
            // Reads the texts of the keys TIPS_0 through TIPS_51 in the current language.
            string[] tips = new string[52];
            for (int i = 0; i < tips.Length; i++)
                tips[i] = LanguageManager.Texts["TIPS_" + i];
            return tips;
        }

        [Fact]
        public void PurchaseInTrialBuysNothingOrShowsTheError()
        {
            using (Play play = new Play().ToMainMenu())
            {
                // A fresh game starts in trial mode, so the multiplayer button leads to the
                // purchase screen.
                Assert.True(Guide.IsTrialMode);
                play.Press("MULTIPLAYER_BUTTON");
                play.Until("PurchaseSection");
                // Screen.Messages keeps every earlier message, so only the messages added after
                // this count are checked.
                int shown = Screen.Messages.Count;
                play.Type("a");
                // Nobody is signed in: nobody may buy.
                Assert.Contains(LanguageManager.Texts["ERROR_PURCHASE"], Screen.Messages.GetRange(shown, Screen.Messages.Count - shown));
                // Once a gamer is signed in, a gives some message other than the purchase error.
                // Trial mode stays on and the purchase screen stays open.
                Guide.ShowSignIn(1, false);
                shown = Screen.Messages.Count;
                play.Type("a");
                Assert.True(Guide.IsTrialMode);
                Assert.DoesNotContain(LanguageManager.Texts["ERROR_PURCHASE"], Screen.Messages.GetRange(shown, Screen.Messages.Count - shown));
                Assert.True(Screen.Messages.Count > shown);
                Assert.Equal("PurchaseSection", play.Section);
                play.Type("b");
                play.Until("MainMenuSection");
                // The unlock button on the main menu reaches the same purchase screen.
                play.Press("PURCHASE_BUTTON");
                play.Until("PurchaseSection");
            }
        }

        /// <summary>A section whose frame fails.</summary>
        private class FailingSection : GameSection
        {
            public override int Id
            {
                get { return 0; }
            }

            /// <summary>
            /// Throws on the section's first frame so that the game's handling of a failing frame
            /// can be checked.
            /// </summary>
            public override void MainLoop()
            {
                throw new InvalidOperationException("the frame failed");
            }
        }

        [Fact]
        public void AnExceptionInAFrameShowsTheErrorScreen()
        {
            using (Play play = new Play().ToMainMenu())
            {
                // Setting NextGameSection switches to the failing section on a later frame. Three
                // frames let the switch and the throw happen, and the error screen must then
                // include the exception's message.
                play.Game.NextGameSection = new FailingSection();
                play.Frames(3);
                play.Until("GameErrorSection");
                Assert.Contains(play.Texts, t => t.Contains("the frame failed"));
            }
        }

        [Fact]
        public void PlayerSelectJoinsSignsInAndContinues()
        {
            using (Play play = new Play().ToMainMenu())
            {
                play.Press("CHAMPIONSHIP_BUTTON");
                play.Until("PlayerSelectSection");
                // connect 2 plugs in pad two and 2:a joins it. x then signs the pad in, so its
                // gamer name Player2 appears.
                play.Type("connect 2", "2:a");
                play.Type("x");
                Assert.NotNull(Gamer.SignedInGamers[Microsoft.Xna.Framework.PlayerIndex.Two]);
                Assert.Contains("Player2", play.Texts);
                // Pad two backs out twice, and b and back from pad one return to the main menu by
                // way of player select.
                play.Type("2:b", "2:b");
                play.Type("b");
                play.Until("PlayerSelectSection");
                play.Type("back");
                play.Until("MainMenuSection");

                play.Press("CHAMPIONSHIP_BUTTON");
                play.Until("PlayerSelectSection");
                // With pad two joined again, a from pad one continues to the championship start
                // screen, which records two player indices.
                play.Type("2:a", "a");
                play.Until("StartChampionshipSection");
                Assert.Equal(2, RaceLoader.PlayerIndices.Count);
                // Backing out and disconnecting pad two returns to player select.
                play.Type("b", "disconnect 2");
                play.Until("PlayerSelectSection");
                play.Type("back");
                play.Until("MainMenuSection");

                play.Press("START_BUTTON");
                play.Until("PlayerSelectSection");
                // The start command continues from player select to track select, in race-start
                // mode.
                play.Type("start");
                play.Until("TrackSelectSection");
                Assert.Equal(GameMode.RaceStart, RaceLoader.GameMode);
            }
        }
    }
}
