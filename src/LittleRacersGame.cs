/*
 * Drives the game's top level as a Barrage.Game subclass, keeping a state field that mirrors the
 * id of the section last loaded, while GetSection turns an id into a fresh section instance.
 * InitGame must run first: it creates the menu jukebox that LoadSection checks, loads the config
 * section, hooks the multiplayer and sign-in events and configures physics. Each MainLoop pass
 * runs the base loop and the multiplayer update, and routes any exception to an error section. The
 * event handlers and FinishGame only set the next section or the state, which the loop then acts
 * on. Texture preloading runs on a background thread started on request.
 */
using System;
using System.Threading;
using Barrage.NewGUI;
using Barrage.Textures;
using LittleRacers.Template;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Barrage.Audios;
using Barrage.Elements;
using Barrage.Input;
using Barrage.Meshes;
using Barrage.Shaders;
using FarseerGames.FarseerPhysics.Controllers;
using Barrage.Language;
using FarseerGames.FarseerPhysics.Collisions;
using LittleRacers.Logic;
using LittleRacers.Sections;

namespace LittleRacers
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    class LittleRacersGame : Barrage.Game
    {
        /// <summary>
        /// Read by SignedIn to decide whether a sign-in change must send the players back to the
        /// main menu.
        /// </summary>
        public GameState State { get { return state; } }
        /// <summary>
        /// Starts at LoadConfig, matching the first section InitGame loads. LoadSection overwrites
        /// it with each loaded section's id, and FinishGame sets Finished, which MainLoop turns
        /// into the base finished flag.
        /// </summary>
        protected GameState state = GameState.LoadConfig;
        /// <summary>
        /// Created in InitGame before the first LoadSection call, because LoadSection reads its
        /// Playing property. Dispose stops it and then sets it to null.
        /// </summary>
        private Jukebox menuJukebox;
        private Thread loadingThread;

        public LittleRacersGame()
            : base()
        {               
            // One physics step per pass through the main loop.
            Barrage.Global.Engine.Instance.PhysicSimulationsPerLoop = 1;
        }

        public void FinishGame()
        {
            // Takes effect at the end of the next MainLoop pass, not immediately.
            state = GameState.Finished;
        }

        public override void MainLoop()
        {
            // Any exception from the base loop or the multiplayer update becomes a
            // GameErrorSection instead of ending the process, and the loop keeps running on later
            // passes.
            try
            {
                base.MainLoop();
                // Multiplayer is only updated while a session is active, and always after the base
                // loop has run for this frame.
                if (Multiplayer.Active)
                {
                    Multiplayer.Update();
                }
            }
            catch (Exception e)
            {
                GameErrorSection error = new GameErrorSection(e);
                // Scheduling the error section is tried first. If that setter throws too, the
                // section is loaded straight away instead.
                try
                {
                    NextGameSection = error;
                }
                catch (Exception)
                {
                    LoadSection(error);
                }
            }
            // Checked outside the try, so a FinishGame call still ends the loop even in a pass
            // that threw.
            if (state == GameState.Finished)
            {
                finished = true;
            }
        }

        public override void InitGame()
        {
            //LittleRacers template
            GUILayoutDrawersLibrary.AddTemplate(new LRTemplate());
            menuJukebox = new Jukebox(
                "MenuMusic"
            );
            // This section's id is LoadConfig, so LoadSection leaves the menu music off at
            // startup.
            LoadSection(new LoadConfigSection());

            //Events from Multiplayer
            Multiplayer.OnInviteAccepted += OnInviteAccepted;
            // Dispose removes these two multiplayer subscriptions again.
            Multiplayer.OnSessionEnd += OnSessionEnd;
            SignedInGamer.SignedIn += SignedIn;
            SignedInGamer.SignedOut += SignedOut;
            Guide.NotificationPosition = NotificationPosition.BottomCenter;
            Barrage.Audio.MusicVolume = 0.6f;
            // Static setting, so it applies to every distance grid in the process rather than to
            // one simulator.
            FarseerGames.FarseerPhysics.Collisions.DistanceGrid.GridCellSizeAABBFactor = 0.04f;
            // Enabled and registered with the engine's physics simulator, which updates it along
            // with the bodies. ActivationDistance and MaxIdleTime are passed through unchanged.
            InactivityController inactivityController = new InactivityController(Barrage.Global.Engine.Physics);
            inactivityController.Enabled = true;
            inactivityController.ActivationDistance = 50;
            inactivityController.MaxIdleTime = 500;
            Barrage.Global.Engine.Physics.Add(inactivityController);
        }

        public void SetupInvites()
        {
            Multiplayer.SetupInvites();
        }

        /// <summary>
        /// Shows a message box naming why the session ended, then always returns to the multiplayer
        /// mode select section, even when the guide is already open and no message is shown.
        /// </summary>
        private void OnSessionEnd(NetworkSessionEndReason endReason)
        {
            if (!Guide.IsVisible)
            {
                try
                {
                    string disconnectText;
                    // The end reason picks one of three texts: host ended the session, kicked by
                    // the host, or a generic disconnect for every other reason.
                    switch (endReason)
                    {
                        case NetworkSessionEndReason.HostEndedSession:
                            disconnectText = LanguageManager.Texts["SESSION_ENDED_MESSAGE"];
                            break;
                        case NetworkSessionEndReason.RemovedByHost:
                            disconnectText = LanguageManager.Texts["KICKED_MESSAGE"];
                            break;
                        default:
                            disconnectText = LanguageManager.Texts["DISCONNECTED_MESSAGE"];
                            break;
                    }
                    // The box is shown for the first local player in RaceLoader's list. When that
                    // list is empty, no box is shown.
                    if (RaceLoader.PlayerIndices.Count > 0)
                    {
                        // Asynchronous call with a single OK button. The empty Dummy callback
                        // ignores the result, so the handler goes on to the section change at
                        // once.
                        Guide.BeginShowMessageBox(
                            RaceLoader.PlayerIndices[0],
                            LanguageManager.Texts["DISCONNECTED_TITLE"],
                            disconnectText,
                            new string[] { LanguageManager.Texts["OK"] },
                            0,
                            MessageBoxIcon.Warning,
                            new AsyncCallback(Dummy),
                            null);

                    }
                }
                catch (Exception) { }
            }
            NextGameSectionId = (int)GameState.MultiplayerModeSelect;
        }

        /// <summary>
        /// Empty completion callback for BeginShowMessageBox, which needs a delegate even though
        /// there is no result to handle here.
        /// </summary>
        private static void Dummy(IAsyncResult result)
        {
        }

        /// <summary>
        /// Switches to multiplayer and schedules an invited player select section for the accepting
        /// gamer's controller, using player-match sessions. Any session still active is disposed so
        /// the invite starts from a clean state.
        /// </summary>
        private void OnInviteAccepted(SignedInGamer gamer)
        {
            RaceLoader.GameMode = GameMode.Multiplayer;
            PlayerSelectSection section = new PlayerSelectSection(gamer.PlayerIndex);
            section.PlayerType = GUI.PlayerTypes.Invited;
            Multiplayer.SessionType = NetworkSessionType.PlayerMatch;
            NextGameSection = section;
            if (Multiplayer.Active)
                Multiplayer.Dispose();
        }

        private void SignedOut(object sender, SignedOutEventArgs e)
        {
            // Reuses the sign-in handling. The null arguments do no harm because SignedIn reads
            // only State.
            SignedIn(null, null);
        }

        private void SignedIn(object sender, SignedInEventArgs e)
        {
            // A sign-in change during a race, the track or car selection, the championship
            // screens, most multiplayer screens or loading sends everyone to the main menu and
            // ends an active session. Menus such as settings, help or credits are left alone.
            switch (State)
            {
                case GameState.Playing:
                case GameState.TrackSelect:
                case GameState.CarSelect:
                case GameState.StartChampionship:
                case GameState.ChampionshipScores:
                case GameState.MultiplayerModeSelect:
                case GameState.MultiplayerHost:
                case GameState.MultiplayerFind:
                case GameState.MultiplayerQuickjoin:
                case GameState.Lobby:
                case GameState.MultiplayerJoinInvited:
                case GameState.Loading:
                    NextGameSectionId = (int)GameState.MainMenu;
                    if (Multiplayer.Active)
                        Multiplayer.Dispose();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Besides loading the section, keeps state in step with it and starts the menu music when
        /// leaving a race.
        /// </summary>
        public override void LoadSection(GameSection section, bool initSection)
        {
            base.LoadSection(section, initSection);
            // A null section leaves state unchanged, so the music check below uses the previous
            // state.
            if (section != null)
            {
                // Works because section ids are GameState values. GetSection uses the same mapping
                // in reverse.
                state = (GameState)section.Id;
            }
            // Music starts for every state except Playing and LoadConfig, and only if it is not
            // already playing, so moving between menus does not start it twice.
            if (state != GameState.Playing && state != GameState.LoadConfig && !menuJukebox.Playing)
                menuJukebox.Start();
        }

        /// <summary>
        /// Each call builds a new section, so no section state carries over between visits. Ids
        /// without a case, such as Playing, MultiplayerHost, ChampionshipScores or Finished, return
        /// null.
        /// </summary>
        public override GameSection GetSection(int sectionId)
        {
            switch ((GameState)sectionId)
            {
                case GameState.MainMenu:
                    return new MainMenuSection();
                case GameState.Loading:
                    return new LoadingSection();
                case GameState.TrackSelect:
                    return new TrackSelectSection();
                case GameState.CarSelect:
                    return new CarSelectSection();
                case GameState.Settings:
                    return new SettingsSection();
                case GameState.HowToPlay_Begin:
                    return new HowToPlayBeginSection();
                case GameState.HowToPlay_Cars:
                    return new HowToPlayCarsSection();
                case GameState.HowToPlay_Attributes:
                    return new HowToPlayAttributesSection();
                case GameState.HowToPlay_Race:
                    return new HowToPlayRaceSection();
                case GameState.HowToPlay_Tips:
                    return new HowToPlayTipsSection();
                case GameState.HowToPlay_Tips2:
                    return new HowToPlayTips2Section();
                case GameState.HowToPlay_Championship:
                    return new HowToPlayChampionshipSection();
                case GameState.Credits:
                    return new CreditsSection();
                case GameState.Credits2:
                    return new Credits2Section();
                case GameState.LoadConfig:
                    return new LoadConfigSection();
                case GameState.Purchase:
                    return new PurchaseSection();
                case GameState.SplashScreen1:
                    return new LorreviaSplashSection();
                case GameState.SplashScreen2:
                    return new LittleRacersSplashSection();
                case GameState.Records:
                    return new RecordsSection();
                case GameState.HelpOptions:
                    return new HelpOptionsSection();
                case GameState.StartChampionship:
                    return new StartChampionshipSection();
                case GameState.MultiplayerModeSelect:
                    return new MultiplayerModeSelectSection();
                case GameState.MultiplayerTypeSelect:
                    return new MultiplayerTypeSelectSection();
                case GameState.MultiplayerQuickjoin:
                    return new MultiplayerQuickJoinSection();
                case GameState.Lobby:
                    return new LobbySection();
                case GameState.MultiplayerJoinInvited:
                    return new MultiplayerJoinInvitedSection();
                case GameState.MultiplayerFind:
                    return new MultiplayerFindGamesSection();
                case GameState.Tips:
                    return new TipsSection();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Falls back to Dispose when the object is collected without an explicit Dispose call.
        /// </summary>
        ~LittleRacersGame()
        {
            Dispose();
        }

        /// <summary>
        /// Runs as a background thread, so it does not keep the process alive on exit.
        /// </summary>
        public void StartPreloadTextures()
        {
            loadingThread = new Thread(preloadTextures);
            loadingThread.IsBackground = true;
            loadingThread.Start();
        }

        /// <summary>
        /// Scans three content folders for .xnb files and loads each one through TextureManager, so
        /// later lookups find it cached. A missing folder is skipped without error.
        /// </summary>
        private void preloadTextures()
        {
            Thread.CurrentThread.SetProcessorAffinity(5);
            int dummy = RaceLoader.CarsData.Count;

            string path = Barrage.Global.Engine.ContentManager.RootDirectory + "/Cars/Patterns/";
            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(path);
            if (dir.Exists)
            {
                System.IO.FileInfo[] files = dir.GetFiles("*.xnb");
                foreach (System.IO.FileInfo file in files)
                {
                    string name = file.Name;
                    // Strips the four-character .xnb extension to get the asset name. For example,
                    // Red.xnb becomes Red and is loaded as Cars/Patterns/Red.
                    name = name.Substring(0, name.Length - (".xnb").Length);
                    TextureManager.LoadTexture("Cars/Patterns/" + name);
                }
            }

            // Same pass for the car effect textures.
            path = Barrage.Global.Engine.ContentManager.RootDirectory + "/Cars/Effects/";
            dir = new System.IO.DirectoryInfo(path);
            if (dir.Exists)
            {
                System.IO.FileInfo[] files = dir.GetFiles("*.xnb");
                foreach (System.IO.FileInfo file in files)
                {
                    string name = file.Name;
                    name = name.Substring(0, name.Length - (".xnb").Length);
                    TextureManager.LoadTexture("Cars/Effects/" + name);
                }
            }

            // Same pass for the track thumbnails.
            path = Barrage.Global.Engine.ContentManager.RootDirectory + "/Tracks/Thumbnails/";
            dir = new System.IO.DirectoryInfo(path);
            if (dir.Exists)
            {
                System.IO.FileInfo[] files = dir.GetFiles("*.xnb");
                foreach (System.IO.FileInfo file in files)
                {
                    string name = file.Name;
                    name = name.Substring(0, name.Length - (".xnb").Length);
                    TextureManager.LoadTexture("Tracks/Thumbnails/" + name);
                }
            }
        }

        /// <summary>
        /// Unsubscribes the multiplayer handlers, stops the menu music if a jukebox exists, then
        /// disposes the base. SuppressFinalize keeps the finalizer from calling Dispose a second
        /// time.
        /// </summary>
        public override void Dispose()
        {
            Multiplayer.OnInviteAccepted -= OnInviteAccepted;
            Multiplayer.OnSessionEnd -= OnSessionEnd;
            if (menuJukebox != null)
                menuJukebox.Stop();
            menuJukebox = null;
            base.Dispose();
            GC.SuppressFinalize(this);
        }
    }
}
