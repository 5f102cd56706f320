/*
 * Runs one race. Setup builds the race, HUD and skid scenes. It then wires a render process in
 * which the skid scene is drawn into an intermediate pass whose render target becomes the track's
 * skid texture. Each MainLoop updates the race and handles pausing, Guide pauses, quitting,
 * finishing and the delayed countdown start. In multiplayer, network events start or cancel the
 * race, and pausing only toggles SimulatePause. initScenes must run before initRenderProcesses,
 * because the render process reads the scenes.
 */
using Barrage.Elements;
using LittleRacers.Scenes;
using Barrage.Render;
using Barrage.Meshes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using LittleRacers;
using LittleRacers.Logic;
using Barrage.Global;
using Barrage.Shaders;
using Barrage.Input;
using Microsoft.Xna.Framework.Input;
using Barrage.Textures;
using Barrage;
using LittleRacers.Items;
using Microsoft.Xna.Framework.GamerServices;

namespace LittleRacers.Sections
{
    class RaceSection : GameSection
    {
        RaceScene scene;
        RaceHUDScene HUDScene;
        RaceSkidScene skidScene;
        RenderPass skidPass;

        Race race;
        public Race Race { get { return race; } }

        /// <summary>
        /// Set only when an opening Guide paused the race, so closing the Guide undoes that pause
        /// and no pause the player made.
        /// </summary>
        bool guideCausedPause;

        public RaceSection(Race race)
        {
            this.race = race;

            // Handlers are attached only in multiplayer, but Dispose detaches them in every mode.
            if (Multiplayer.Active)
            {
                Multiplayer.OnBeginRace += new NetworkEventHandler(OnBeginRace);
                Multiplayer.OnCancelRace += new NetworkEventHandler(OnCancelRace);
            }
        }

        public override int Id
        {
            get { return (int)GameState.Playing; }
        }

        public void InitScenes()
        {
            initScenes();
        }

        public void InitRenderProcesses()
        {
            initRenderProcesses();
        }

        protected override void initScenes()
        {           
            scene = new RaceScene(race);
            AddScene(scene);

            // Load progress is reported as 80, 85 and 90 as each scene is created.
            RaceLoader.LoadProgress = 80;

            HUDScene = new RaceHUDScene(race);
            AddScene(HUDScene);

            RaceLoader.LoadProgress = 85;

            skidScene = new RaceSkidScene(race);
            AddScene(skidScene);

            RaceLoader.LoadProgress = 90;
        }

        protected override void initRenderProcesses()
        {
            RenderProcess process = new RenderProcess(scene);
            
            // The intermediate pass renders only the skid scene, with depth culling off; the HUD
            // scene is added as a further source of the main process.
            skidPass = new PreserveContentsRenderPass(new Color(0, 0, 0, 0));
            skidPass.ZCull = false;
            skidPass.addSource(skidScene);
            process.addIntermediatePass(skidPass);
            process.addSource(HUDScene);
            
            // skidScene and scene must already exist from initScenes, and the pass must have its
            // render target once it has been added.
            scene.TrackNode.SkidTexture = skidPass.RenderTarget.GetTexture();

            AddRenderProcess(process);
        }

        bool firstFrame = true;

        public override void MainLoop()
        {
            foreach (SignedInGamer g in Gamer.SignedInGamers)
                g.Presence.PresenceMode = LittleRacers.GamerPresenceIds.InRace;

            race.Update();

            // Start toggles the pause. In multiplayer it flips SimulatePause instead of calling
            // Pause or Resume.
            if (Gamepad.AnyButtonPressed(Buttons.Start))
            {
                if (RaceLoader.GameMode == GameMode.Multiplayer)
                    race.SimulatePause = !race.SimulatePause;
                else
                {
                    if (race.RaceState == RaceState.Paused)
                        race.Resume();
                    else
                        race.Pause();
                }
            }

            foreach (Car car in race.Cars)
            {
                PlayerCar player = car as PlayerCar;
                // Any local player's pad disconnecting pauses the race; nothing in this loop
                // resumes it afterwards.
                if (player != null && race.RaceState != RaceState.Paused && !Gamepad.Instance(player.Owner).Connected)
                    race.Pause();
            }

            // Pauses only once per Guide opening, because the check needs the race to be unpaused,
            // and records that the Guide caused it.
            if (Guide.IsVisible && !race.Paused)
            {
                guideCausedPause = true;

                if (RaceLoader.GameMode == GameMode.Multiplayer)
                    race.SimulatePause = true;
                else
                    race.Pause();
            }

            if (guideCausedPause && !Guide.IsVisible)
            {
                guideCausedPause = false;

                if (RaceLoader.GameMode == GameMode.Multiplayer)
                    race.SimulatePause = false;
                else
                    race.Resume();
            }

            // Escape at any time, or Back while paused, abandons the race. It unloads the track
            // texture, disposes the race and shuts down multiplayer before returning to the main
            // menu.
            if (Keyboard.Instance.KeyPressed(Keys.Escape) || (race.Paused && Gamepad.AnyButtonPressed(Buttons.Back)))
            {
                TextureManager.UnloadTexture("Tracks/Textures/" + race.Track.Texture);
                race.Dispose();
                if (Multiplayer.Active)
                    Multiplayer.Dispose();

                Engine.Game.NextGameSectionId = (int)GameState.MainMenu;
            }
            else if (RaceLoader.GameMode == GameMode.Attract && Gamepad.AnyButtonReleased())
            {
                // Attract mode ends on any released button and returns to the menu without
                // touching multiplayer.
                TextureManager.UnloadTexture("Tracks/Textures/" + race.Track.Texture);
                race.Dispose();

                Engine.Game.NextGameSectionId = (int)GameState.MainMenu;
            }
            else if (race.RaceState == RaceState.Finished)
            {
                // Each mode sends its finished race to its next screen. Championship first records
                // the finishing order and the best-lap car, and multiplayer reports the finish
                // before going back to the lobby.
                switch (RaceLoader.GameMode)
                {
                    case GameMode.Championship:
                        ChampionshipManager.RaceFinished(race.FinishedCarSelections, race.BestLapCar);
                        Engine.Game.NextGameSection = new ChampionshipScoringSection(race);
                        break;
                    case GameMode.QuickRace:
                    case GameMode.RaceStart:
                        Engine.Game.NextGameSection = new ScoringSection(race);
                        break;
                    case GameMode.Attract:
                        Engine.Game.NextGameSectionId = (int)GameState.MainMenu;
                        break;
                    case GameMode.Multiplayer:
                        Multiplayer.RaceFinished();
                        Engine.Game.NextGameSectionId = (int)GameState.Lobby;
                        break;
                }
            }

            // A newly loaded race waits one extra MainLoop before its countdown starts.
            // Multiplayer waits for the OnBeginRace event instead.
            if (race.RaceState == RaceState.Loaded)
            {
                if (firstFrame)
                {
                    firstFrame = false;
                    return;
                }

                if (RaceLoader.GameMode != GameMode.Multiplayer)
                    race.StartCountdown();
            }
        }

        private void OnBeginRace()
        {
            race.StartCountdown();
        }

        /// <summary>
        /// A network cancel only switches to the lobby; the race itself is not disposed here.
        /// </summary>
        private void OnCancelRace()
        {
            Engine.Game.NextGameSectionId = (int)GameState.Lobby;
        }

        public override void Dispose()
        {
            if (scene != null)
                scene.Dispose();
            scene = null;
            if (HUDScene != null)
                HUDScene.Dispose();
            HUDScene = null;
            if (skidScene != null)
                skidScene.Dispose();
            skidScene = null;
            skidPass = null;

            race = null;

            // Removing with new delegate instances works, because delegates compare equal by
            // target and method.
            Multiplayer.OnBeginRace -= new NetworkEventHandler(OnBeginRace);
            Multiplayer.OnCancelRace -= new NetworkEventHandler(OnCancelRace);

            base.Dispose();
        }
    }
}
