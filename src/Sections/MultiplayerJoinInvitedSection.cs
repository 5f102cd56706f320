/*
 * Runs Multiplayer.InvitationsSelected on a background thread while showing a joining message with
 * animated dots. initScenes starts the thread. The thread stores the call's result in success,
 * then clears joinInvitedThread. MainLoop takes the cleared field as completion and either shows
 * Multiplayer.JoinErrorCause or requests car selection. Back or Escape returns to the main menu at
 * any time, even mid-join.
 */
namespace LittleRacers.Sections
{
    using System;
    using System.Linq;
    using Barrage.Items._2D;
    using Barrage.Global;
    using Barrage.Language;
    using Logic;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.GamerServices;
    using Barrage.NewGUI;
    using Barrage.Input;
    using GUI;
    using System.Threading;

    class MultiplayerJoinInvitedSection : GUISection
    {
        LRGUIMessage loadingMessage;
        Thread joinInvitedThread;
        /// <summary>
        /// Written by the join thread and read by MainLoop only once joinInvitedThread is null.
        /// </summary>
        bool success;

        public MultiplayerJoinInvitedSection()
            : base("JoinInvited")
        {
            loadingMessage = new LRGUIMessage(Layout);
            Layout.Add(loadingMessage);
        }

        public override int Id
        {
            get { return (int)GameState.MultiplayerJoinInvited; }
        }

        protected override void initScenes()
        {
            Search();
            base.initScenes();
        }

        private void Search()
        {
            joinInvitedThread = new Thread(new ThreadStart(joinInvited));
            joinInvitedThread.IsBackground = true;
            joinInvitedThread.Start();
        }

        private void joinInvited()
        {
            try
            {
                // Pins the join thread to hardware thread 5.
                Thread.CurrentThread.SetProcessorAffinity(5);
                success = Multiplayer.InvitationsSelected();
                joinInvitedThread = null;
            }
            catch (Exception) { success = false; }

            joinInvitedThread = null;
        }


        private void Back()
        {
            Engine.Game.NextGameSectionId = (int)GameState.MainMenu;
        }

        public override void MainLoop()
        {
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                gamer.Presence.PresenceMode = GamerPresenceMode.Multiplayer;

            // Gives 1 to 8 dots cycling with the timer, the same formula the loading screen uses.
            long dotCount = (Timer.DefaultTimer.CurrentTotalTime / 1000) % 8 + 1;
            string text = LanguageManager.Texts["JOINING_GAME"];
            text += "\n";
            for (int i = 0; i < dotCount; i++)
                text += ".";
            loadingMessage.Text = text;

            // On failure, the dotted text is replaced by the error cause on every loop. On
            // success, the found text is shown and car selection is requested.
            if (joinInvitedThread == null)
            {
                if (!success)
                {
                    loadingMessage.Text = Multiplayer.JoinErrorCause;
                }
                else
                {
                    loadingMessage.Text = LanguageManager.Texts["FOUND"];
                    Engine.Game.NextGameSectionId = (int)GameState.CarSelect;
                }
            }

            // regresar
            if (!Guide.IsVisible)
            {
                // Back acts on press and Escape on release; both work while the join thread is
                // still running.
                if (Gamepad.AnyButtonPressed(Buttons.Back) || Keyboard.Instance.KeyReleased(Keys.Escape))
                    Back();
            }

            base.MainLoop();
        }

        public override void Dispose()
        {
            // A join still in progress is waited for, and Multiplayer.Dispose is then called. A
            // join that has already finished skips both steps.
            if (joinInvitedThread != null)
            {
                joinInvitedThread.Join();
                Multiplayer.Dispose();
            }
            joinInvitedThread = null;

            base.Dispose();
        }

    }
}
