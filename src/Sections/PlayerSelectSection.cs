/*
 * Two menu screens of the race setup flow. PlayerSelectSection builds four player slots plus
 * instruction and profile-type elements, and tracks who is ready. Continue stores the ready
 * players in RaceLoader and picks the next screen by game mode. Back returns to the multiplayer
 * type screen or the main menu. MultiplayerTypeSelectSection wires three buttons; the two network
 * buttons each set a session type and switch to a new PlayerSelectSection with a matching profile
 * type. On each loop pass, both sections set the presence of every signed-in gamer.
 */
#region Using Statements

using System;
using System.Collections.Generic;
using Barrage.Global;
using LittleRacers.GUI;
using Microsoft.Xna.Framework;
using LittleRacers.Logic;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;

#endregion

namespace LittleRacers.Sections
{
    class PlayerSelectSection : Barrage.NewGUI.GUISection
    {
        /// <summary>
        /// Holds one entry per pad, where index 0 to 3 matches PlayerIndex One to Four. MainLoop
        /// and Continue walk it in that order.
        /// </summary>
        private List<LRGUIPlayerSelect> playerSelectList = new List<LRGUIPlayerSelect>();
        private LRGUIPlayerSelectType playerSelectType;

        public override int Id
        {
            get { return (int)GameState.PlayerSelect; }
        }

        /// <summary>
        /// The setter pushes the value to all four slots and to the type element, so it only works
        /// after the constructor has filled them. The constructor itself builds playerSelectType
        /// from the field's default value.
        /// </summary>
        PlayerTypes playerType;
        public PlayerTypes PlayerType
        {
            get { return playerType; }
            set
            {
                playerType = value;
                foreach(LRGUIPlayerSelect p in playerSelectList)
                {
                    p.PlayerType = value;
                }
                playerSelectType.PlayerType = value;
            }
        }

        public PlayerSelectSection(PlayerIndex readyPlayer)
            : base("PlayerSelect")
        {
            // The player who opened the screen starts ready. So does any player already listed in
            // RaceLoader.PlayerIndices, which Continue fills, so returning to this screen keeps
            // earlier choices.
            for (int i = 0; i < 4; i++)
            {
                LRGUIPlayerSelect p = new LRGUIPlayerSelect(Layout, (PlayerIndex)i);
                playerSelectList.Add(p);
                Layout.Add(p);
                if (i == (int)readyPlayer)
                    p.Ready = true;
                else if (RaceLoader.PlayerIndices != null &&
                        RaceLoader.PlayerIndices.Contains((PlayerIndex)i))
                    p.Ready = true;
            }

            Layout.Add(new LRGUIPlayerSelectInstructions(Layout));

            playerSelectType = new LRGUIPlayerSelectType(Layout, playerType);
            Layout.Add(playerSelectType);
        }

        /// <summary>
        /// Does nothing when nobody is ready. Otherwise the ready players, in index order, become
        /// RaceLoader.PlayerIndices; for example, slots 0 and 2 ready give [One, Three]. The next
        /// section is then chosen by GameMode, and a mode not listed leaves it unchanged.
        /// </summary>
        public void Continue()
        {
            List<PlayerIndex> playerIndices = new List<PlayerIndex>();

            foreach (LRGUIPlayerSelect p in playerSelectList)
            {
                if (p.Ready)
                    playerIndices.Add(p.PlayerIndex);
            }

            if (playerIndices.Count == 0)
                return;

            RaceLoader.PlayerIndices = playerIndices;

            switch (RaceLoader.GameMode)
            {
                // Quick race also runs RaceLoader.SetupQuickRace, after the ready players are
                // stored, before going to track selection.
                case GameMode.QuickRace:
                    RaceLoader.SetupQuickRace();
                    Engine.Game.NextGameSectionId = (int)GameState.TrackSelect;
                    break;
                case GameMode.RaceStart:
                    Engine.Game.NextGameSectionId = (int)GameState.TrackSelect;
                    break;
                case GameMode.Championship:
                    Engine.Game.NextGameSectionId = (int)GameState.StartChampionship;
                    break;
                // An invited player goes to the join screen. Anyone else who is in multiplayer mode
                // moves on to set up a session race.
                case GameMode.Multiplayer:
                    if (PlayerType == PlayerTypes.Invited)
                        Engine.Game.NextGameSectionId = (int)GameState.MultiplayerJoinInvited;
                    else
                        Engine.Game.NextGameSectionId = (int)GameState.MultiplayerModeSelect;
                    break;
            }
        }

        public void Back(PlayerIndex whoPressed)
        {
            // Leaving multiplayer mode shuts down any network session that is running before going
            // back to the multiplayer type screen.
            if (RaceLoader.GameMode == GameMode.Multiplayer)
            {
                if (Multiplayer.Active)
                    Multiplayer.Dispose();
                Engine.Game.NextGameSectionId = (int)GameState.MultiplayerTypeSelect;
            }
            else
            {
                Engine.Game.NextGameSectionId = (int)GameState.MainMenu;
            }
        }

        public override void MainLoop()
        {
            // Marks every signed-in gamer as setting up a match while this screen runs.
            foreach (SignedInGamer signedInGamer in Gamer.SignedInGamers)
            {
                signedInGamer.Presence.PresenceMode = GamerPresenceMode.SettingUpMatch;
            }

            // Starts as One and is passed by ref for AnyButtonPressed to set. When Escape triggers
            // the back step, the value is whatever it holds at that point.
            PlayerIndex whoPressed = PlayerIndex.One;
            // Back and Escape are ignored while the system Guide is on screen.
            if (!Guide.IsVisible && (Barrage.Input.Gamepad.AnyButtonPressed(Microsoft.Xna.Framework.Input.Buttons.Back, ref whoPressed)
                || Barrage.Input.Keyboard.Instance.KeyReleased(Microsoft.Xna.Framework.Input.Keys.Escape)))
            {
                Back(whoPressed);
            }

            // This count gates both rules below: A continues only when it equals the number of
            // connected pads, and B backs out only when it is 0.
            int readyPlayerCount = 0;
            foreach(LRGUIPlayerSelect pSelect in playerSelectList)
            {
                if (pSelect.Ready)
                    readyPlayerCount++;
            }

            if (!Guide.IsVisible)
            {
                foreach (LRGUIPlayerSelect pSelect in playerSelectList)
                {
                    if (pSelect.Ready)
                    {
                        // A ready player can continue with Start at any time, or with A once every
                        // connected pad is ready. For example, with three pads connected and two
                        // ready, A does nothing. The break makes Continue run at most once per
                        // pass.
                        if (Barrage.Input.Gamepad.Instance(pSelect.PlayerIndex).ButtonReleased(Microsoft.Xna.Framework.Input.Buttons.Start) ||
                            (!pSelect.SwitchedNow && Barrage.Input.Gamepad.Instance(pSelect.PlayerIndex).ButtonReleased(Microsoft.Xna.Framework.Input.Buttons.A) &&
                            readyPlayerCount == Barrage.Input.Gamepad.ConnectedPads))
                        {
                            Continue();
                            break;
                        }
                    }
                    else
                    {
                        // A player who is not ready backs out with B only when nobody at all is
                        // ready.
                        if (!pSelect.SwitchedNow && Barrage.Input.Gamepad.Instance(pSelect.PlayerIndex).ButtonReleased(Microsoft.Xna.Framework.Input.Buttons.B) && readyPlayerCount == 0)
                        {
                            Back(pSelect.PlayerIndex);
                            break;
                        }
                    }
                }
            }

            // X opens the sign-in panel for up to four profiles. Online-capable profiles are
            // required only when the type is LiveEnabled or Invited.
            if (Barrage.Input.Gamepad.AnyButtonPressed(Microsoft.Xna.Framework.Input.Buttons.X) && !Guide.IsVisible)
            {
                Guide.ShowSignIn(4, PlayerType == PlayerTypes.LiveEnabled || PlayerType == PlayerTypes.Invited);
            }

            base.MainLoop();
        }

        public override void Dispose()
        {
            playerSelectList = null;
            playerSelectType = null;

            base.Dispose();
        }
    }

    class MultiplayerTypeSelectSection : Barrage.NewGUI.GUISection
    {
        public override int Id
        {
            get { return (int)GameState.MultiplayerTypeSelect; }
        }

        public MultiplayerTypeSelectSection()
            : base("MultiplayerTypeSelect")
        {
            RegisterButtonEvent("BACK_BUTTON", BackButtonClick);
            RegisterButtonEvent("XBOX_LIVE_BUTTON", XboxLiveButtonClick);
            RegisterButtonEvent("SYSTEM_LINK_BUTTON", SystemLinkButtonClick);
        }

        public void BackButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            Engine.Game.NextGameSectionId = (int)GameState.MainMenu;
        }

        public void XboxLiveButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            // The pressing player starts ready. PlayerType is set after construction, so the
            // setter reaches the slots and the type element that the constructor built.
            var pSelectSection = new PlayerSelectSection(whoPressed);
            pSelectSection.PlayerType = PlayerTypes.LiveEnabled;
            // The session type is stored on Multiplayer before the switch, so the following
            // screens see PlayerMatch for this button and SystemLink for the other.
            Multiplayer.SessionType = NetworkSessionType.PlayerMatch;
            Engine.Game.NextGameSection = pSelectSection;
        }

        public void SystemLinkButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            var pSelectSection = new PlayerSelectSection(whoPressed);
            pSelectSection.PlayerType = PlayerTypes.SignedIn;
            Multiplayer.SessionType = NetworkSessionType.SystemLink;
            Engine.Game.NextGameSection = pSelectSection;
        }

        public override void Dispose()
        {
            // Removes the same three handlers that the constructor registered.
            UnRegisterButtonEvent("BACK_BUTTON", BackButtonClick);
            UnRegisterButtonEvent("XBOX_LIVE_BUTTON", XboxLiveButtonClick);
            UnRegisterButtonEvent("SYSTEM_LINK_BUTTON", SystemLinkButtonClick);
            base.Dispose();
        }

        public override void MainLoop()
        {
            foreach (SignedInGamer signedInGamer in Gamer.SignedInGamers)
            {
                signedInGamer.Presence.PresenceMode = GamerPresenceMode.AtMenu;
            }

            PlayerIndex whoPressed = PlayerIndex.One;
            // Back, releasing B, or Escape all return to the main menu. Input is ignored while the
            // Guide is shown.
            if (!Guide.IsVisible && (Barrage.Input.Gamepad.AnyButtonPressed(Microsoft.Xna.Framework.Input.Buttons.Back, ref whoPressed)
                    || Barrage.Input.Gamepad.AnyButtonReleased(Microsoft.Xna.Framework.Input.Buttons.B, ref whoPressed) || Barrage.Input.Keyboard.Instance.KeyReleased(Microsoft.Xna.Framework.Input.Keys.Escape)))
            {
                BackButtonClick("",whoPressed);
            }

            base.MainLoop();
        }
    }
}
