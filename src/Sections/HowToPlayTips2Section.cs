/*
 * Tips page of the how-to-play sequence. One element shows three localized texts, each paired by
 * index with an image path under GUI/HowToPlay. MainLoop sets each signed-in gamer's presence to
 * Level. Unless the guide is visible, Back, B, Escape or left stick left request HowToPlay_Tips,
 * and A, Start, Enter or left stick right request HowToPlay_Championship.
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
using Barrage.Sections;
using Barrage.Input;
using Barrage.NewGUI;
using Barrage.NewGUI.Elements;
using Barrage.Language;
using LittleRacers.GUI;
using Keyboard = Barrage.Input.Keyboard;

namespace LittleRacers.Sections
{
    using Barrage.Elements;
    using Barrage.Textures;
    using LittleRacers.Nodes;
    using LittleRacers.Logic;

    class HowToPlayTips2Section : GUISection
    {
        public override int Id
        {
            get { return (int)GameState.HowToPlay_Tips2; }
        }

        public HowToPlayTips2Section()
            : base("HowToPlay_Tips2")
        {
            LRGUIHowToPlay howTo = new LRGUIHowToPlay(Layout);

            // Texts[i] and Textures[i] describe the same panel, so indices 0 to 2 must stay
            // aligned between the two.
            howTo.Texts[0] = LanguageManager.Texts["HOW_TO_PLAY_TIPS2_0"];
            howTo.Texts[1] = LanguageManager.Texts["HOW_TO_PLAY_TIPS2_1"];
            howTo.Texts[2] = LanguageManager.Texts["HOW_TO_PLAY_TIPS2_2"];

            howTo.Textures[0] = "GUI/HowToPlay/Tips2_0";
            howTo.Textures[1] = "GUI/HowToPlay/Tips2_1";
            howTo.Textures[2] = "GUI/HowToPlay/Tips2_2";

            Layout.Add(howTo);
        }

        void GoBack()
        {
            Engine.Game.NextGameSectionId = (int)GameState.HowToPlay_Tips;
        }

        void GoForward()
        {
            Engine.Game.NextGameSectionId = (int)GameState.HowToPlay_Championship;
        }

        public override void MainLoop()
        {
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
            {
                gamer.Presence.PresenceMode = GamerPresenceMode.Level;
            }

            // The stick directions let the player flip pages left and right. When a back and a
            // forward input both arrive in one frame, the second if runs last and its request
            // wins.
            if (!Guide.IsVisible && (
                Gamepad.AnyButtonPressed(Buttons.Back) || 
                Gamepad.AnyButtonReleased(Buttons.B) ||
                Gamepad.AnyStickPressed(Barrage.Input.Stick.Left, Barrage.Input.StickDirection.Left) ||
                Keyboard.Instance.KeyReleased(Keys.Escape)
                ))
            {
                GoBack();
            }
            if (!Guide.IsVisible && (
                Gamepad.AnyButtonReleased(Buttons.A) ||
                Gamepad.AnyButtonReleased(Buttons.Start) ||
                Gamepad.AnyStickPressed(Barrage.Input.Stick.Left, Barrage.Input.StickDirection.Right) ||
                Keyboard.Instance.KeyReleased(Keys.Enter)
                ))
            {
                GoForward();
            }

            base.MainLoop();
        }
    }
}
