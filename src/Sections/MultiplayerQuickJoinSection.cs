/*
 * Runs an online quick-join search on a background thread while the screen shows an animated
 * searching message. initScenes starts the thread. The thread reports through finished and
 * success, which MainLoop reads to pick the message, and it clears quickJoinThread when done,
 * which MainLoop takes as the signal to leave. Back abandons the screen; Dispose then waits for a
 * running search and ends the multiplayer session.
 */
using System;
using System.Linq;
using Barrage.Language;
using Barrage.NewGUI;
using LittleRacers.GUI;
using LittleRacers.Logic;
using Barrage.Global;
using System.Threading;
using Barrage.Input;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace LittleRacers.Sections
{
    /// <summary>
    /// Searches for an online game on a background thread and moves on to car select when the
    /// thread ends, whether or not a game was found.
    /// </summary>
    class MultiplayerQuickJoinSection : GUISection
    {
        LRGUIMessage loadingMessage;
        Thread quickJoinThread;
        /// <summary>
        /// Written by the search thread and read by MainLoop; success only matters once finished is
        /// true.
        /// </summary>
        bool finished = false;
        bool success = true;

        public MultiplayerQuickJoinSection()
            : base("QuickJoin")
        {
            // Create loading message
            loadingMessage = new LRGUIMessage(Layout);
            Layout.Add(loadingMessage);
        }

        public override int Id { get { return (int)GameState.MultiplayerQuickjoin; } }

        protected override void initScenes()
        {
            // The search starts when the scenes are set up, before base initialisation.
            Search();
            base.initScenes();
        }

        private void Search()
        {
            quickJoinThread = new Thread(quickJoin);
            quickJoinThread.IsBackground = true;
            quickJoinThread.Start();
        }

        private void quickJoin()
        {
            try
            {
                Thread.CurrentThread.SetProcessorAffinity(5);
                success = Multiplayer.QuickJoin();
                finished = true;
                // Sleeping keeps quickJoinThread set for 2 seconds, so the not-found message stays
                // up before MainLoop moves on.
                if (!success)
                    Thread.Sleep(2000);
                quickJoinThread = null;
            }
            catch (Exception)
            {
                // A thrown search counts as a failure but skips the 2-second pause.
                finished = true;
                success = false;
            }
            quickJoinThread = null;
        }

        private void Back()
        {
            Engine.Game.NextGameSectionId = (int)GameState.MultiplayerModeSelect;
        }

        public override void MainLoop()
        {
            foreach (var gamer in SignedInGamer.SignedInGamers)
                gamer.Presence.PresenceMode = GamerPresenceMode.LookingForGames;
            // Dots cycle from 1 to 8, one more per 1000 units of total time: a total of 5300 gives
            // 5 % 8 + 1 = 6 dots.
            long dotCount = (Barrage.Global.Timer.DefaultTimer.CurrentTotalTime / 1000) % 8 + 1;
            string message = LanguageManager.Texts["FINDING_GAME"];
            message += "\n";
            for (int i = 0; i < dotCount; i++)
                message += ".";
            loadingMessage.Text = message;
            // Once finished, the result message replaces the dots.
            if (finished)
            {
                if (!success)
                    loadingMessage.Text = LanguageManager.Texts["NOT_FOUND_CREATE"];

                else
                    loadingMessage.Text = LanguageManager.Texts["FOUND"];
            }

            // Done searching
            if (quickJoinThread == null)
            {
                // Go to car select
                Engine.Game.NextGameSectionId = (int)GameState.CarSelect;
            }

            // Handle input
            if (!Guide.IsVisible && (Gamepad.AnyButtonPressed(Buttons.Back) 
                || Keyboard.Instance.KeyReleased(Keys.Escape)))
                Back();

            base.MainLoop();
        }

        public override void Dispose()
        {
            Thread thread = quickJoinThread;
            if (thread != null)
            {
                // Join blocks until a still-running search returns; Multiplayer is then disposed,
                // since the search did not end on this screen.
                thread.Join();
                Multiplayer.Dispose();
            }
            quickJoinThread = null;
            base.Dispose();
        }
    }
}
