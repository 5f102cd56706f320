/*
 * Loads the next race on a background thread while the screen shows a load percentage and an
 * animated row of dots. initScenes disables and clears physics, then starts createScenario. That
 * method prepares the next championship race when needed, loads the race and builds its
 * RaceSection. The fields race, section and loadingThread carry the result back to MainLoop, which
 * treats a null loadingThread as finished. A null section then sends the game to the main menu.
 * Otherwise render processes are set up, physics is re-enabled and the race section is loaded,
 * with extra multiplayer setup for networked games.
 */
namespace LittleRacers.Sections
{
    using System;
    using Barrage.Items._2D;
    using Barrage.Global;
    using Barrage.Language;
    using Logic;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.GamerServices;
    using Barrage.NewGUI;
using GUI;
    using System.Threading;
using Barrage.Input;


    class LoadingSection : GUISection
    {
        LRGUIMessage loadingMessage;
        Thread loadingThread;
        Race race;
        RaceSection section;

        public LoadingSection () : base("Loading")
        {
            loadingMessage = new LRGUIMessage(Layout);
            Layout.Add(loadingMessage);
            Layout.Add(new LRGUILoadingTip(Layout));
        }

        public override int Id { get { return (int)GameState.Loading; } }

        protected override void initScenes()
        {
            Engine.Physics.Enabled = false;
            Engine.Physics.Clear();
            // Physics stays disabled until MainLoop hands the finished section to the game.
            loadingThread = new Thread(new ThreadStart(createScenario));
            loadingThread.IsBackground = true;
            loadingThread.Start();

            base.initScenes();
        }

        private void createScenario()
            {
            try
            {

                // Pins the loader to hardware thread 5.
                Thread.CurrentThread.SetProcessorAffinity(5);
                
                // Only championship and multiplayer modes prepare a championship race before
                // loading.
                if (RaceLoader.GameMode == Logic.GameMode.Championship || RaceLoader.GameMode == Logic.GameMode.Multiplayer)
                {
                    ChampionshipManager.PrepareNextRace();
                }

                race = RaceLoader.LoadRace();

                // Scene setup runs here on the loader thread; render process setup waits for
                // MainLoop.
                section = new RaceSection(race);
                section.InitScenes();
                


                System.GC.Collect();
                loadingThread = null;
            }
            catch (System.Exception)
            {
                // Any failure leaves section null, which MainLoop reads as a request to return to
                // the main menu.
                section = null;   
            }
            // Clearing this field is the completion signal MainLoop polls, and it is cleared on
            // both the success and failure paths.
            loadingThread = null;

        }

        public override void MainLoop()
        {
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                gamer.Presence.PresenceMode = GamerPresenceMode.StartingGame;

            // (time / 1000) % 8 + 1 gives 1 to 8 dots; for example, a time of 13500 gives 13 % 8 +
            // 1 = 6 dots.
            long dotCount = (Timer.DefaultTimer.CurrentTotalTime / 1000) % 8 + 1;
            string text = string.Format(LanguageManager.Texts["LOADING: {0:#0.00}%"], RaceLoader.LoadProgress);
            text += "\n";
            for (int i = 0; i < dotCount; i++)
                text += ".";
            loadingMessage.Text = text;

            // A null thread means the loader has finished; a null section at that point means it
            // failed.
            if (loadingThread == null)
            {
                if (section == null)
                {
                    Engine.Game.NextGameSectionId = (int)GameState.MainMenu;
                }
                else
                {
                    section.InitRenderProcesses();

                    Engine.Physics.Enabled = true;

                    Engine.Game.LoadSection(section, false);
                    // Multiplayer gets the race only after the section is loaded, then fills tags
                    // and announces that the race is loaded.
                    if (RaceLoader.GameMode == Logic.GameMode.Multiplayer)
                    {
                        Multiplayer.SetRace(section.Race);
                        Multiplayer.FillTags();
                        Multiplayer.SendRaceLoaded();
                    }
                }
            }

            base.MainLoop();
        }

        public override void Dispose()
        {
            // If the loader is still running at disposal, it is joined. The section it built is
            // then disposed, because MainLoop has not passed it to the game.
            Thread thread = loadingThread;
            if (thread != null)
            {
                thread.Join();
                if (section != null)
                    section.Dispose();
            }
            loadingThread = null;
            base.Dispose();
        }
    }
}
