/*
 * Shows the first how-to-play page, a layout of three localized texts paired with three images.
 * Each loop sets tutorial presence for every signed-in gamer. It then turns controller or keyboard
 * input into a request for the help menu or the cars page. Navigation only sets
 * Engine.Game.NextGameSectionId and does not load any section itself.
 */
namespace LittleRacers.Sections
{
    using Barrage.Language;
    using GUI;
    using Barrage.Input;
    using Microsoft.Xna.Framework.Input;
    using Barrage.NewGUI;
    using Barrage.Global;
    using Microsoft.Xna.Framework.GamerServices;


    /// <summary>
    /// First how-to-play page. Back, B, left stick left or Escape returns to the help menu. A,
    /// Start, left stick right or Enter goes on to the cars page.
    /// </summary>
    class HowToPlayBeginSection : GUISection
    {
        public override int Id { get { return (int)GameState.HowToPlay_Begin; } }

        public HowToPlayBeginSection()
            : base("HowToPlay_Begin")
        {
            // Texts and images pair up by index, and the images are given as content paths.
            LRGUIHowToPlay howToPlay = new LRGUIHowToPlay(Layout);
            howToPlay.Texts[0] = LanguageManager.Texts["HOW_TO_PLAY_BEGIN_0"];
            howToPlay.Texts[1] = LanguageManager.Texts["HOW_TO_PLAY_BEGIN_1"];
            howToPlay.Texts[2] = LanguageManager.Texts["HOW_TO_PLAY_BEGIN_2"];

            howToPlay.Textures[0] = "GUI/HowToPlay/Begin_0";
            howToPlay.Textures[1] = "GUI/HowToPlay/Begin_1";
            howToPlay.Textures[2] = "GUI/HowToPlay/Begin_2";
            Layout.Add(howToPlay);
        }

        private void GoBack()
        {
            Engine.Game.NextGameSectionId = (int)GameState.HelpOptions;
        }

        private void GoForward()
        {
            Engine.Game.NextGameSectionId = (int)GameState.HowToPlay_Cars;
        }

        public override void MainLoop()
        {
            // Presence is set again on every loop, not once.
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                gamer.Presence.PresenceMode = GamerPresenceMode.TutorialMode;

            // regresar
            if (!Guide.IsVisible)
            {
                // Input is ignored while the system guide overlay is open. Back acts on press,
                // while B and Escape act on release.
                if (Gamepad.AnyButtonPressed(Buttons.Back) 
                    || Gamepad.AnyButtonReleased(Buttons.B)
                    || Gamepad.AnyStickPressed(Stick.Left, StickDirection.Left)
                 || Keyboard.Instance.KeyReleased(Keys.Escape))
                    GoBack();
            }

            // If back and forward inputs both arrive in one loop, GoForward runs second, so its
            // section id is the one left set.
            if (!Guide.IsVisible)
            {
                if (Gamepad.AnyButtonReleased(Buttons.A)
                || Gamepad.AnyButtonReleased(Buttons.Start)
                 || Gamepad.AnyStickPressed(Stick.Left, StickDirection.Right)
                 || Keyboard.Instance.KeyReleased(Keys.Enter))
                    GoForward();
            }
            base.MainLoop();
        }
    }
}
