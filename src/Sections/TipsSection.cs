/*
 * Lets the player page through tips with LRGUITipBrowser. Each MainLoop call sets the tutorial
 * presence, then checks two independent inputs while the guide is hidden: Back, B or Escape leave
 * for the help menu, and A, Start, left stick right or Enter show the next tip.
 */
using LittleRacers.GUI;
using Barrage.NewGUI;
using Barrage.Language;
using Barrage.Global;
using Barrage.Input;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace LittleRacers.Sections
{
    /// <summary>
    /// Tips browser; the same controls as other menus go back to the help menu.
    /// </summary>
    class TipsSection : GUISection
    {
        LRGUITipBrowser browser;

        public TipsSection() : 
            base("Tips")
        {
            browser = new LRGUITipBrowser(Layout);
            Layout.Add(browser);
        }

        public override int Id { get { return (int)GameState.Tips; } }

        void GoBack()
        {
            Engine.Game.NextGameSectionId = (int)GameState.HelpOptions;
        }

        public override void MainLoop()
        {
            foreach (var gamer in SignedInGamer.SignedInGamers)
                gamer.Presence.PresenceMode = GamerPresenceMode.TutorialMode;
            if (!Guide.IsVisible && (Gamepad.AnyButtonPressed(Buttons.Back) || Gamepad.AnyButtonReleased(Buttons.B) || Keyboard.Instance.KeyReleased(Keys.Escape)))
                GoBack();
            // Checked separately from the back inputs, so one call can both advance the tip and
            // leave.
            if (!Guide.IsVisible && (Gamepad.AnyButtonReleased(Buttons.A) || Gamepad.AnyButtonReleased(Buttons.Start) || Gamepad.AnyStickPressed(Stick.Left, StickDirection.Right) || Keyboard.Instance.KeyReleased(Keys.Enter)))
                browser.NextTip();

            base.MainLoop();
        }

        public override void Dispose()
        {
            browser = null;

            base.Dispose();
        }
    }
}
