/*
 * Credits page that fills a single credits element with groups, each a localized role heading
 * followed by fixed name strings, in the order the groups are added. MainLoop sets every signed-in
 * gamer's presence to WastingTime. Unless the system guide is visible, a released Back, B or
 * Escape requests the HelpOptions section and a released A, Start or Enter requests the Credits2
 * section, both by setting Engine.Game.NextGameSectionId.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Barrage.Global;
using Barrage;
using Barrage.Items._2D;
using Barrage.NewGUI.Elements;
using Barrage.Input;
using Barrage.NewGUI;
using Barrage.Textures;
using Barrage.Sections;
using Barrage.Language;
using LittleRacers.GUI;
using Keyboard = Barrage.Input.Keyboard;

namespace LittleRacers.Sections
{
    class CreditsSection : GUISection
    {
        public CreditsSection()
            : base("Credits")
        {
            LRGUICredits credits = new LRGUICredits(Layout);
            // The variable c is reused for each group; every group is added to credits.Credits
            // before c is pointed at the next one, so no group is lost.
            CreditsStruct c = new CreditsStruct(LanguageManager.Texts["CREDITS_DEVELOPER"]);
            c.People.Add("Lorrevia Studios");
            credits.Credits.Add(c);

            c = new CreditsStruct(LanguageManager.Texts["CREDITS_PROGRAMMING"]);
            c.People.Add("J. Doe (Pitstop)");
            credits.Credits.Add(c);

            c = new CreditsStruct(LanguageManager.Texts["CREDITS_GAMEPLAY"]);
            c.People.Add("J. Doe (Pitstop)");
            credits.Credits.Add(c);

            c = new CreditsStruct(LanguageManager.Texts["CREDITS_GRAPHICS"]);
            c.People.Add("J. Doe (Pitstop)");
            c.People.Add("R. Roe");
            credits.Credits.Add(c);

            c = new CreditsStruct(LanguageManager.Texts["CREDITS_TRANSLATIONS"]);
            c.People.Add("J. Doe (Pitstop)");
            credits.Credits.Add(c);

            c = new CreditsStruct(LanguageManager.Texts["CREDITS_MUSIC"]);
            c.People.Add("R. Roe");
            c.People.Add("Sample Band (Creative Commons)");
            c.People.Add("Tune Maker (Creative Commons)");
            c.People.Add("Beat Crafter (Creative Commons)");
            c.People.Add("Loop Artist (Creative Commons)");
            credits.Credits.Add(c);

            // The element joins the layout only after all groups are filled.
            Layout.Add(credits);
        }

        /// <summary>
        /// Ties this section to GameState.Credits so the game can switch to it by id.
        /// </summary>
        public override int Id
        {
            get { return (int)GameState.Credits; }
        }

        void GoBack()
        {
            Engine.Game.NextGameSectionId = (int)GameState.HelpOptions;
        }

        void GoForward()
        {
            Engine.Game.NextGameSectionId = (int)GameState.Credits2;
        }

        public override void MainLoop()
        {
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
            {
                gamer.Presence.PresenceMode = GamerPresenceMode.WastingTime;
            }

            // The back and forward checks are separate ifs, so when inputs for both are released
            // in the same frame, the forward request is set last and wins.
            if (!Guide.IsVisible && (
                Gamepad.AnyButtonReleased(Buttons.Back) ||
                Gamepad.AnyButtonReleased(Buttons.B) ||
                (Keyboard.Instance.KeyReleased(Keys.Escape))
                ))
            {
                GoBack();
            }
            if (!Guide.IsVisible && (
                Gamepad.AnyButtonReleased(Buttons.A) ||
                Gamepad.AnyButtonReleased(Buttons.Start) ||
                (Keyboard.Instance.KeyReleased(Keys.Enter))
                ))
            {
                GoForward();
            }
            base.MainLoop();
        }
    }
}
