/*
 * Tutorial page about cars, built from three text and image pairs in the shared how-to-play panel.
 * Each frame, MainLoop marks signed-in gamers as in tutorial mode. While the system guide is
 * closed, it also reads input: back inputs select the begin page, and forward inputs select the
 * attributes page. Navigation only sets the engine's next section id.
 */
using Barrage.Global;
using Barrage.Input;
using Barrage.Language;
using Barrage.NewGUI;
using Barrage.NewGUI.Elements;
using LittleRacers.Config;
using LittleRacers.GUI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;


namespace LittleRacers.Sections
{
    /// <summary>
    /// Tutorial page about cars; sits between the begin page and the attributes page in the
    /// how-to-play sequence.
    /// </summary>
    class HowToPlayCarsSection : GUISection
    {
        public override int Id
        {
            get
            {
                return (int)GameState.HowToPlay_Cars;
            }
        }

        public HowToPlayCarsSection()
            : base("HowToPlay_Cars")
        {
            // Texts and Textures are filled by matching index 0 to 2, so each text pairs with the
            // image path at the same index.
            LRGUIHowToPlay howToPlay = new LRGUIHowToPlay(Layout);
            howToPlay.Texts[0] = LanguageManager.Texts["HOW_TO_PLAY_CARS_0"];
            howToPlay.Texts[1] = LanguageManager.Texts["HOW_TO_PLAY_CARS_1"];
            howToPlay.Texts[2] = LanguageManager.Texts["HOW_TO_PLAY_CARS_2"];
            howToPlay.Textures[0] = "GUI/HowToPlay/Cars_0";
            howToPlay.Textures[1] = "GUI/HowToPlay/Cars_1";
            howToPlay.Textures[2] = "GUI/HowToPlay/Cars_2";

            Layout.Add(howToPlay);
        }


        private void GoBack()
        {
            Engine.Game.NextGameSectionId = (int)GameState.HowToPlay_Begin;
        }


        private void GoForward()
        {
            Engine.Game.NextGameSectionId = (int)GameState.HowToPlay_Attributes;
        }

        public override void MainLoop()
        {
            foreach (SignedInGamer player in Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers)
            {
                player.Presence.PresenceMode = GamerPresenceMode.TutorialMode;
            }

            // Both checks run in the same frame. If a back and a forward input coincide, GoForward
            // runs last and its section id overwrites GoBack's.
            if (!Guide.IsVisible)
            {
                // Back acts on press, while B and Escape act on release; pushing the left stick
                // left also goes back.
                if (Gamepad.AnyButtonPressed(Buttons.Back) ||
                    Gamepad.AnyButtonReleased(Buttons.B) ||
                    Gamepad.AnyStickPressed(Stick.Left, StickDirection.Left) ||
                    Keyboard.Instance.KeyReleased(Keys.Escape))
                {
                    GoBack();
                }
            }

            if (!Guide.IsVisible)
            {
                // A and Start act on release, Enter on key release, and pushing the left stick
                // right also moves forward.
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
