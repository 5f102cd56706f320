/*
 * Tutorial page about racing, with three localized texts and three images handed to the shared
 * how-to-play panel. Each frame, MainLoop sets the tutorial presence for every signed-in gamer.
 * While the system guide is hidden, it also polls the gamepads and keyboard. A back input selects
 * the attributes page, and a forward input selects the tips page, by assigning the engine's next
 * section id.
 */
using Barrage.Input;
using Barrage.Language;
using Barrage.NewGUI;
using Barrage.NewGUI.Elements;
using Barrage.Global;
using LittleRacers.Config;
using LittleRacers.GUI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;


namespace LittleRacers.Sections
{
    /// <summary>
    /// Tutorial page about racing; sits between the attributes page and the tips page in the
    /// how-to-play sequence.
    /// </summary>
    class HowToPlayRaceSection : GUISection
    {
        public override int Id
        {
            get
            {
                return (int)GameState.HowToPlay_Race;
            }
        }

        public HowToPlayRaceSection()
            : base("HowToPlay_Race")
        {
            // Entry i of Texts goes with entry i of Textures, for i from 0 to 2; the texture
            // entries are asset paths.
            LRGUIHowToPlay howToPlay = new LRGUIHowToPlay(Layout);
            howToPlay.Texts[0] = LanguageManager.Texts["HOW_TO_PLAY_RACE_0"];
            howToPlay.Texts[1] = LanguageManager.Texts["HOW_TO_PLAY_RACE_1"];
            howToPlay.Texts[2] = LanguageManager.Texts["HOW_TO_PLAY_RACE_2"];
            howToPlay.Textures[0] = "GUI/HowToPlay/Race_0";
            howToPlay.Textures[1] = "GUI/HowToPlay/Race_1";
            howToPlay.Textures[2] = "GUI/HowToPlay/Race_2";
            
            Layout.Add(howToPlay);
        }


        private void GoBack()
        {
            Engine.Game.NextGameSectionId = (int)GameState.HowToPlay_Attributes;
        }


        private void GoForward()
        {
            Engine.Game.NextGameSectionId = (int)GameState.HowToPlay_Tips;
        }

        public override void MainLoop()
        {
            foreach (SignedInGamer player in Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers)
            {
                player.Presence.PresenceMode = GamerPresenceMode.TutorialMode;
            }

            // The guide check keeps input aimed at the system overlay from also moving through the
            // tutorial.
            if (!Guide.IsVisible)
            {
                if (Gamepad.AnyButtonPressed(Buttons.Back) ||
                    Gamepad.AnyButtonReleased(Buttons.B) ||
                    Gamepad.AnyStickPressed(Stick.Left, StickDirection.Left) ||
                    Keyboard.Instance.KeyReleased(Keys.Escape))
                {
                    GoBack();
                }
            }

            // This check runs after the back check. When both fire in one frame, the forward id is
            // assigned last and wins.
            if (!Guide.IsVisible)
            {
                // A, Start and Enter trigger on release, and the left stick pushed right also
                // advances.
                if (Gamepad.AnyButtonReleased(Buttons.A) ||
                    Gamepad.AnyButtonReleased(Buttons.Start) ||
                    Gamepad.AnyStickPressed(Stick.Left, StickDirection.Right) ||
                    Keyboard.Instance.KeyReleased(Keys.Enter))
                {
                    GoForward();
                }
            }

            base.MainLoop();
        }
    }
}
