/*
 * Runs the multiplayer lobby. The constructor adds the lobby GUI parts (plus LIVE instructions for
 * player matches) and subscribes to Multiplayer.OnBeginLoad, which switches to the Loading
 * section. Each MainLoop marks signed-in gamers as in multiplayer. While in the lobby it lets
 * local players toggle ready, send invites, or leave. After a championship ends, it restarts it
 * once after CHAMPIONSHIP_WAIT_TIME. On the host, it begins loading once everyone has stayed ready
 * for READY_WAIT_TIME.
 */
using System;
using Microsoft.Xna.Framework.GamerServices;
using Barrage.Sections;
using LittleRacers.Logic;
using Microsoft.Xna.Framework.Input;
using Barrage.Input;
using Barrage.Global;
using Microsoft.Xna.Framework.Net;
using LittleRacers.GUI;
using Barrage.NewGUI;

namespace LittleRacers.Sections
{
    class LobbySection : GUISection
    {
        /// <summary>
        /// The number of miliseconds to wait for players to get ready before actually starting.
        /// </summary>
        public const long READY_WAIT_TIME = 5000;

        /// <summary>
        /// Time to show the possible winners in the championship.
        /// </summary>
        public const long CHAMPIONSHIP_WAIT_TIME = 20000;

        /// <summary>
        /// Start marks taken from Timer.DefaultTimer.TotalTime; 0 means not yet started.
        /// </summary>
        private long readyTime;
        private long championshipTime;

        /// <summary>
        /// One-shot guards, so that BeginLoad and RestartChampionship are each called at most once
        /// per section instance.
        /// </summary>
        private bool alreadyBegun;

        private bool alreadyRestarted;

        public override int Id
        {
            get 
            {
                return (int)GameState.Lobby;
            }
        }

        public LobbySection()
            : base("Lobby")
        {
            Layout.Add(new LRGUILobby(Layout));
            Layout.Add(new LRGUILobbyTimeLeft(Layout));
            Layout.Add(new LRGUILobbyChampionshipTimeLeft(Layout));
            Layout.Add(new LRGUILobbyInstructions(Layout));
            Layout.Add(new LRGUILobbyHostInstructions(Layout));
            Layout.Add(new LRGUIRaceInProgressMessage(Layout));
            if (Multiplayer.SessionType == NetworkSessionType.PlayerMatch)
            {
                Layout.Add(new LRGUILobbyLIVEInstructions(Layout));
            }

            // Removed again in Dispose, so a disposed lobby no longer changes the next section.
            Multiplayer.OnBeginLoad += OnGameStart;
        }

        private void OnGameStart()
        {
            Engine.Game.NextGameSectionId = (int)GameState.Loading;
        }

        /// <summary>
        /// Sets the next section first, then disposes the session only when one is active.
        /// </summary>
        public void Back()
        {
            Engine.Game.NextGameSectionId = (int)GameState.MultiplayerModeSelect;
            if (Multiplayer.Active)
            {
                Multiplayer.Dispose();
            }
        }

        public override void Dispose()
        {
            Multiplayer.OnBeginLoad -= OnGameStart;
            base.Dispose();
        }

        public override void MainLoop()
        {
            // Runs before the early returns, so presence is set even when no session or lobby is
            // active.
            foreach (SignedInGamer g in Gamer.SignedInGamers)
            {
                g.Presence.PresenceMode = GamerPresenceMode.Multiplayer;
            }

            // These returns skip base.MainLoop, so the base GUI loop does not run on those frames.
            if (!Multiplayer.Active)
                return;

            if (!Multiplayer.InLobby)
                return;

            // Players who joined a race in progress cannot change ready; neither can anyone after
            // the championship ends or while the Guide is open. If A and B are both pressed in one
            // frame, B wins because it is checked second.
            if (!Multiplayer.JoinedInProgress && !ChampionshipManager.IsOver && !Guide.IsVisible)
            {
                foreach (LocalNetworkGamer localGamer in Multiplayer.LocalGamers)
                {
                    if (Gamepad.Instance(localGamer.SignedInGamer.PlayerIndex).ButtonPressed(Buttons.A))
                    {
                        localGamer.IsReady = true;
                    }
                    if (Gamepad.Instance(localGamer.SignedInGamer.PlayerIndex).ButtonPressed(Buttons.B))
                    {
                        localGamer.IsReady = false;
                    }
                }
            }

            if (Multiplayer.SessionType == NetworkSessionType.PlayerMatch)
            {
                foreach (LocalNetworkGamer localGamer in Multiplayer.LocalGamers)
                {
                    if (localGamer.SignedInGamer.IsSignedInToLive && Gamepad.Instance(localGamer.SignedInGamer.PlayerIndex).ButtonPressed(Buttons.X) && !Guide.IsVisible)
                    {
                        // Any exception from ShowGameInvite is ignored, so the lobby keeps
                        // running.
                        try
                        {
                            Guide.ShowGameInvite(localGamer.SignedInGamer.PlayerIndex, null);
                        }
                        catch (Exception) { }
                    }
                }
            }

            if (!Guide.IsVisible)
            {
                if (Gamepad.AnyButtonPressed(Buttons.Back) || Keyboard.Instance.KeyReleased(Keys.Escape))
                {
                    // Runs the base loop and returns, which skips the championship and host checks
                    // for this frame.
                    Back();
                    base.MainLoop();
                    return;
                }
            }

            if (ChampionshipManager.IsOver)
            {
                // The mark is never cleared here, so the wait counts from the first frame that
                // IsOver is seen.
                if (championshipTime == 0)
                {
                    championshipTime = Timer.DefaultTimer.TotalTime;
                }

                if ((Timer.DefaultTimer.TotalTime - championshipTime) > CHAMPIONSHIP_WAIT_TIME && !alreadyRestarted)
                {
                    Multiplayer.RestartChampionship();
                    alreadyRestarted = true;
                }
            }

            if (Multiplayer.IsHost)
            {
                if (Multiplayer.EveryoneReady)
                {
                    if (readyTime == 0)
                    {
                        readyTime = Timer.DefaultTimer.TotalTime;
                    }
                    
                    if ((Timer.DefaultTimer.TotalTime - readyTime) > READY_WAIT_TIME && !alreadyBegun)
                    {
                        Multiplayer.BeginLoad();
                        alreadyBegun = true;
                    }
                }
                else
                {
                    // While anyone is not ready, the mark is reset every frame, so the 5000 ms
                    // wait restarts. If everyone becomes ready at t = 10000 and the last reset was
                    // at t = 9983, loading begins on the first frame after t = 14983.
                    readyTime = Timer.DefaultTimer.TotalTime;
                }
            }

            base.MainLoop();
        }
    }
}
