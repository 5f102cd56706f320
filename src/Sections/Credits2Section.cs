/*
 * The second credits page builds a list with a beta testing group and a special thanks group, and
 * the last thanks entry depends on trial mode. Each frame it sets every signed-in gamer's presence
 * to watching credits. While the system guide is closed, Back, B or Escape returns to
 * GameState.Credits, and A, Start or Enter moves on to the help options.
 */
using Barrage;
using Barrage.Textures;
using Barrage.Input;
using Barrage.Elements;
using Barrage.Language;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Barrage.Global;
using LittleRacers.Logic;
using LittleRacers.GUI;
using Barrage.NewGUI.Elements;
using Barrage.NewGUI;

namespace LittleRacers.Sections
{
    class Credits2Section : GUISection
    {
        public Credits2Section() : base("Credits2")
        {
            LRGUICredits credits = new LRGUICredits(Layout);

            CreditsStruct testers = new CreditsStruct(LanguageManager.Texts["CREDITS_BETATESTING"]);
            testers.People.Add("K. Lindqvist");
            testers.People.Add("P. Okafor");
            testers.People.Add("T. Moreau");
            testers.People.Add("L. Novak");
            testers.People.Add("S. Haddad");
            testers.People.Add("E. Brandt");
            testers.People.Add("N. Ivers");

            credits.Credits.Add(testers);

            CreditsStruct thanks = new CreditsStruct(LanguageManager.Texts["CREDITS_SPECIAL_THANKS"]);
            thanks.People.Add(LanguageManager.Texts["THANKS_FRIENDS"]);
            // Trial players see the text for trying the game, and full-version players the text
            // for buying it.
            if (Guide.IsTrialMode)
            {
                thanks.People.Add(LanguageManager.Texts["CREDITS_TRYING_GAME"]);
            }
            else
            {
                thanks.People.Add(LanguageManager.Texts["CREDITS_BOUGHT_GAME"]);
            }

            credits.Credits.Add(thanks);

            Layout.Add(credits);
        }

        public override int Id
        {
            get { return (int)GameState.Credits2; }
        }

        private void GoBack()
        {
            // Back to the first credits page.
            Engine.Game.NextGameSectionId = (int)GameState.Credits;
        }

        private void GoForward()
        {
            Engine.Game.NextGameSectionId = (int)GameState.HelpOptions;
        }

        public override void MainLoop()
        {
            foreach (SignedInGamer gamer in SignedInGamer.SignedInGamers)
            {
                gamer.Presence.PresenceMode = GamerPresenceMode.WatchingCredits;
            }

            // Both checks react to a release, so each press counts once when let go. If keys from
            // both checks are released in the same frame, the forward assignment runs last and its
            // target is kept.
            if (!Guide.IsVisible && (Gamepad.AnyButtonReleased(Buttons.Back) || Gamepad.AnyButtonReleased(Buttons.B) || Barrage.Input.Keyboard.Instance.KeyReleased(Keys.Escape)))
            {
                GoBack();
            }

            if (!Guide.IsVisible && (Gamepad.AnyButtonReleased(Buttons.A) || Gamepad.AnyButtonReleased(Buttons.Start) || Barrage.Input.Keyboard.Instance.KeyReleased(Keys.Enter)))
            {
                GoForward();
            }

            base.MainLoop();
        }
    }
}
