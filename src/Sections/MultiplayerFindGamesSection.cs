/*
 * A screen that searches for multiplayer sessions on a background thread and lets a player join
 * one. initScenes starts the search. findSessions runs Multiplayer.Find and then clears
 * findGamesThread, and MainLoop treats that field as the busy flag. While it is set, MainLoop
 * shows an animated searching message. Once it is null, MainLoop shows a not-found message if no
 * sessions are available and lets X or R start a new search. Choosing a session tries to join it;
 * Back, B or Escape return to mode select while the Guide is closed.
 */
using System;
using System.Linq;
using Barrage.NewGUI;
using LittleRacers.GUI;
using Microsoft.Xna.Framework.GamerServices;
using Barrage.Language;
using Microsoft.Xna.Framework;
using LittleRacers.Logic;
using Barrage.Global;
using System.Threading;
using Barrage.Input;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;

namespace LittleRacers.Sections
{
    class MultiplayerFindGamesSection : GUISection
    {
        LRGUIMessage loadingMessage;
        LRGUIFindGames findGames;

        /// <summary>
        /// Non-null while a search runs; the search thread writes it and MainLoop and Dispose read
        /// it.
        /// </summary>
        Thread findGamesThread;

        public MultiplayerFindGamesSection()
            : base("FindGames")
        {
            loadingMessage = new LRGUIMessage(Layout);
            Layout.Add(loadingMessage);

            findGames = new LRGUIFindGames(Layout);
            findGames.OnSessionSelect += new SessionSelectedEventHandler(OnSessionSelect);
            Layout.Add(findGames);

            Layout.Add(new LRGUIFindInstructions(Layout));
        }

        public override int Id
        {
            get
            {
                return (int)GameState.MultiplayerFind;
            }
        }

        protected override void initScenes()
        {
            Search();
            base.initScenes();
        }

        private void Search()
        {
            // A call while a search is still running is ignored.
            if (findGamesThread != null)
                return;

            findGamesThread = new Thread(findSessions);
            // A background thread does not keep the process alive on exit.
            findGamesThread.IsBackground = true;
            findGamesThread.Start();
        }

        private void findSessions()
        {
            try
            {
                // On Xbox 360 this pins the thread to hardware thread 5.
                Thread.CurrentThread.SetProcessorAffinity(5);

                Multiplayer.Find();
                findGamesThread = null;
            }
            catch(Exception)
            {
            }

            // Also cleared after the try, so a search whose exception was discarded still lets
            // MainLoop leave the searching state.
            findGamesThread = null;
        }

        private void OnSessionSelect(SessionData data, PlayerIndex whoPressed)
        {
            // On a successful join the game moves to car select; otherwise the join error is shown
            // unless the Guide is already open.
            if (Multiplayer.TryJoin(data.networkSession))
                Engine.Game.NextGameSectionId = (int)GameState.CarSelect;
            else
            {
                if (!Guide.IsVisible)
                    Guide.BeginShowMessageBox(whoPressed, LanguageManager.Texts["ERROR"], Multiplayer.JoinErrorCause, new string[] { LanguageManager.Texts["OK"] }, 0, MessageBoxIcon.Error, messageBoxEnd, null);
            }
        }

        /// <summary>
        /// Completion callback for the error message box; nothing needs doing when it closes.
        /// </summary>
        private void messageBoxEnd(IAsyncResult a)
        {

        }

        private void Back()
        {
            Engine.Game.NextGameSectionId = (int)GameState.MultiplayerModeSelect;
        }

        public override void MainLoop()
        {
            foreach (SignedInGamer g in Gamer.SignedInGamers)
                g.Presence.PresenceMode = LittleRacers.GamerPresenceIds.SearchingMultiplayerGame;

            // Hidden whenever no search is running; the not-found branch below can show it again.
            loadingMessage.Visible = findGamesThread != null;

            // Cycles from 1 to 8 dots, one more per 1000 units of total time. At 10500, 10 % 8 + 1
            // gives 3.
            long dotCount = Timer.DefaultTimer.CurrentTotalTime / 1000 % 8 + 1;

            if (findGamesThread != null)
            {
                string text = LanguageManager.Texts["FINDING_GAME"];
                text += "\n";

                for (int i = 0; i < dotCount; i++)
                    text += '.';

                loadingMessage.Text = text;
            }
            else
            {
                // Runs after the visibility line above, so once the search has ended with no
                // sessions the message is shown again with the not-found text.
                if (Multiplayer.AvailableSessions == null || Multiplayer.AvailableSessions.Count == 0)
                {
                    loadingMessage.Visible = true;
                    loadingMessage.Text = LanguageManager.Texts["NOT_FOUND"];
                }

                if (!Guide.IsVisible)
                {
                    // X on any pad or R on the keyboard starts another search; this branch runs
                    // only when no search is active.
                    if (Gamepad.AnyButtonPressed(Buttons.X) || Keyboard.Instance.KeyReleased(Keys.R))
                        Search();
                }
            }

            if(!Guide.IsVisible)
            {
                if (Gamepad.AnyButtonPressed(Buttons.Back) || Gamepad.AnyButtonReleased(Buttons.B) || Keyboard.Instance.KeyReleased(Keys.Escape))
                    Back();
            }

            base.MainLoop();
        }

        public override void Dispose()
        {
            // Copied to a local because the search thread may null the field at any time. If a
            // search is running, Dispose waits for it to finish and then disposes Multiplayer.
            Thread thread = findGamesThread;
            if (thread != null)
            {
                thread.Join();

                Multiplayer.Dispose();
            }

            findGamesThread = null;

            base.Dispose();
        }
    }
}
