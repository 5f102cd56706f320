/*
 * A menu for starting a network game by hosting, finding a session or quick joining. The
 * constructor binds each button id to a handler and then trims the layout to the host buttons that
 * fit the current session type. Each handler picks the next game section, either as a new section
 * object or as a section id. Each frame the section sets presence to the menu and treats Back, B
 * or Escape like the back button. Dispose unbinds the handlers.
 */
using System.Collections.Generic;
using Barrage.NewGUI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Barrage.Textures;
using Barrage.NewGUI.Elements;
using Microsoft.Xna.Framework.Input;
using Barrage.Language;
using LittleRacers.Logic;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Barrage.Input;
using Barrage.Global;

namespace LittleRacers.Sections
{
    class MultiplayerModeSelectSection : GUISection
    {
        public override int Id
        {
            get { return (int)GameState.MultiplayerModeSelect; }
        }

        public MultiplayerModeSelectSection() : base("MultiplayerModeSelect")
        {
            RegisterButtonEvent("BACK_BUTTON", BackButtonClick);
            RegisterButtonEvent("HOST_BUTTON", HostButtonClick);
            RegisterButtonEvent("HOST_PUBLIC_BUTTON", HostPublicButtonClick);
            RegisterButtonEvent("HOST_PRIVATE_BUTTON", HostPrivateButtonClick);
            RegisterButtonEvent("FIND_BUTTON", FindButtonClick);
            RegisterButtonEvent("QUICKJOIN_BUTTON", QuickJoinButtonClick);

            // CheckSessionType unregisters handlers for the buttons it removes, so it has to run
            // after the RegisterButtonEvent calls above.
            CheckSessionType();
        }

        private void CheckSessionType()
        {
            // Xbox LIVE player matches drop the plain host button and focus the public host button.
            if (Multiplayer.SessionType == NetworkSessionType.PlayerMatch)
            {
                GUIElement element;

                // Each removal is guarded by TryGetValue, so a layout without that button is left
                // unchanged.
                if (Layout.Elements.TryGetValue("HOST_BUTTON", out element))
                {
                    UnRegisterButtonEvent("HOST_BUTTON", HostButtonClick);

                    Layout.Remove(element);
                }

                if (Layout.Elements.TryGetValue("HOST_PUBLIC_BUTTON", out element))
                {
                    Layout.SelectedItemIndex = ((GUISelectableElement)element).Order;
                }
            }
            else if (Multiplayer.SessionType == NetworkSessionType.SystemLink)
            {
                // System link keeps only the plain host button, and HostButtonClick treats that
                // the same as public hosting.
                GUIElement element;

                if (Layout.Elements.TryGetValue("HOST_PUBLIC_BUTTON", out element))
                {
                    UnRegisterButtonEvent("HOST_PUBLIC_BUTTON", HostPublicButtonClick);

                    Layout.Remove(element);
                }

                if (Layout.Elements.TryGetValue("HOST_PRIVATE_BUTTON", out element))
                {
                    UnRegisterButtonEvent("HOST_PRIVATE_BUTTON", HostPrivateButtonClick);

                    Layout.Remove(element);
                }

                if (Layout.Elements.TryGetValue("HOST_BUTTON", out element))
                {
                    Layout.SelectedItemIndex = ((GUISelectableElement)element).Order;
                }
            }
        }

        public void BackButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            // The player who pressed is passed on to the new player select section.
            PlayerSelectSection section = new PlayerSelectSection(whoPressed);
            // Going back returns to player select with the matching player type, so a LIVE flow
            // stays LIVE.
            section.PlayerType = (Multiplayer.SessionType == NetworkSessionType.PlayerMatch) ?
                GUI.PlayerTypes.LiveEnabled : GUI.PlayerTypes.SignedIn;

            Engine.Game.NextGameSection = section;
        }

        public void HostButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            HostPublicButtonClick(buttonId, whoPressed);
        }

        public void HostPublicButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            // A new section object is built here to carry the host mode, while find and quick join
            // switch by section id.
            Engine.Game.NextGameSection = new MultiplayerHostSection(HostMode.Public);
        }

        public void HostPrivateButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            Engine.Game.NextGameSection = new MultiplayerHostSection(HostMode.Private);
        }

        public void FindButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            Engine.Game.NextGameSectionId = (int)GameState.MultiplayerFind;
        }

        public void QuickJoinButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            Engine.Game.NextGameSectionId = (int)GameState.MultiplayerQuickjoin;
        }

        public override void Dispose()
        {
            UnRegisterButtonEvent("BACK_BUTTON", BackButtonClick);
            UnRegisterButtonEvent("HOST_BUTTON", HostButtonClick);
            UnRegisterButtonEvent("HOST_PUBLIC_BUTTON", HostPublicButtonClick);
            UnRegisterButtonEvent("HOST_PRIVATE_BUTTON", HostPrivateButtonClick);
            UnRegisterButtonEvent("FIND_BUTTON", FindButtonClick);
            UnRegisterButtonEvent("QUICKJOIN_BUTTON", QuickJoinButtonClick);

            base.Dispose();
        }

        public override void MainLoop()
        {
            foreach (SignedInGamer gamer in SignedInGamer.SignedInGamers)
            {
                gamer.Presence.PresenceMode = GamerPresenceMode.AtMenu;
            }

            // The player index starts at player one, and the gamepad checks take it by ref to
            // report the pad that fired; Escape leaves it at player one.
            PlayerIndex index = PlayerIndex.One;

            // Back acts on press, while B and Escape act on release.
            if (!Guide.IsVisible && (Gamepad.AnyButtonPressed(Buttons.Back, ref index) ||
                Gamepad.AnyButtonReleased(Buttons.B, ref index) || Barrage.Input.Keyboard.Instance.KeyReleased(Keys.Escape)))
            {
                BackButtonClick("", index);
            }

            base.MainLoop();
        }
    }
}
