using System;
using System.Collections.Generic;
using System.IO;
using Barrage.Global;
using Barrage.Input;
using Barrage.Language;
using LittleRacers.Logic;
using LittleRacers.Sections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LittleRacers.Tests
{
    /// <summary>
    /// Starts the game as Program does, on a fresh storage folder, and plays it frame by frame
    /// with the typed commands.
    /// </summary>
    sealed class Play : IDisposable
    {
        public readonly Engine Engine;
        public readonly LittleRacersGame Game;
        public readonly string Storage;

        public Play()
            : this(Path.Combine(Path.GetTempPath(), "lr-tests-" + Guid.NewGuid().ToString("N")))
        {
        }

        /// <summary>Starts on the given storage folder (to start again on saved files).</summary>
        public Play(string storage)
        {
            Storage = storage;
            Environment.SetEnvironmentVariable("XNA_STORAGE_ROOT", storage);
            Screen.Output = Environment.GetEnvironmentVariable("LR_SCREEN") != null ? Console.Out : null;
            LanguageManager.Language = "en";
            Engine = new Engine(1280, 720);
            Game = new LittleRacersGame();
            Engine.Start(Game);
        }

        public string Section
        {
            get { return Screen.Section; }
        }

        public List<string> Texts
        {
            get { return Screen.Texts; }
        }

        public string Selected
        {
            get { return Screen.Selected; }
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Frame();
        }

        /// <summary>Runs after each frame (another machine playing along).</summary>
        public Action EachFrame;

        /// <summary>Screens that work on a thread of their own, which is given time.</summary>
        private static readonly string[] Waiting = { "LoadingSection", "MultiplayerQuickJoinSection",
            "MultiplayerFindGamesSection", "MultiplayerJoinInvitedSection" };

        private void Frame()
        {
            Engine.Frame();
            if (EachFrame != null)
                EachFrame();
            if (Array.IndexOf(Waiting, Section) >= 0)
                System.Threading.Thread.Sleep(1);
        }

        /// <summary>Types the commands and runs frames until they are all applied.</summary>
        public void Type(params string[] commands)
        {
            foreach (string command in commands)
                Commands.Enqueue(command);
            for (int i = 0; i < 10000 && Commands.Pending; i++)
                Frame();
            Frames(2);
        }

        /// <summary>Runs frames until the condition holds; fails after the given game time.</summary>
        public void Until(Func<bool> condition, int milliseconds = 20000)
        {
            for (int i = 0; i < milliseconds * 60 / 1000 && !condition(); i++)
                Frame();
            Assert.True(condition());
        }

        /// <summary>Runs frames until that section shows; fails after the given game time.</summary>
        public void Until(string section, int milliseconds = 20000)
        {
            for (int i = 0; i < milliseconds * 60 / 1000 && Section != section; i++)
                Frame();
            Assert.Equal(section, Section);
        }

        /// <summary>From the start to the main menu.</summary>
        public Play ToMainMenu()
        {
            Until("MainMenuSection");
            return this;
        }

        /// <summary>Moves the menu selection down to that element and presses A.</summary>
        public void Press(string elementId)
        {
            for (int i = 0; i < 12 && Selected != elementId; i++)
                Type("down");
            Assert.Equal(elementId, Selected);
            Type("a");
        }

        /// <summary>Moves to a selector and changes it until its row shows that text.</summary>
        public void Choose(string selectorId, string row)
        {
            foreach (string direction in new[] { "up", "down" })
                for (int i = 0; i < 12 && Selected != selectorId; i++)
                    Type(direction);
            foreach (string direction in new[] { "left", "right" })
                for (int i = 0; i < 110 && !Texts.Contains(row); i++)
                    Type(direction);
            Assert.True(Texts.Contains(row), row + " not in " + string.Join("|", Texts));
        }

        /// <summary>The race running now, or null.</summary>
        public Race Race
        {
            get
            {
                RaceSection section = Game.CurrentSection as RaceSection;
                return section != null ? section.Race : null;
            }
        }

        /// <summary>
        /// Drives pad one's car with the typed commands (full throttle, the stick steering toward
        /// the racing line ahead) until that section shows.
        /// </summary>
        public void DriveUntil(string section, int milliseconds = 120000)
        {
            string steering = null;
            Commands.Enqueue("hold rt");
            for (int i = 0; i < milliseconds * 60 / 1000 && Section != section; i++)
            {
                Race race = Race;
                PlayerCar car = race == null ? null : (PlayerCar)race.Cars.Find(c => c is PlayerCar && ((PlayerCar)c).Owner == PlayerIndex.One);
                if (car != null && !Commands.Pending)
                {
                    Track track = race.Track;
                    Vector2 target = track.PointAt(track.Progress(car.Position) + 70) - car.Position;
                    float angle = MathHelper.WrapAngle((float)Math.Atan2(target.Y, target.X) - car.Rotation);
                    string wanted = angle > 0.08f ? "lstick-right" : angle < -0.08f ? "lstick-left" : null;
                    if (wanted != steering)
                        Commands.Enqueue(wanted != null ? "hold " + wanted : "release " + steering);
                    steering = wanted;
                }
                Frame();
            }
            Commands.Enqueue("release rt");
            if (steering != null)
                Commands.Enqueue("release " + steering);
            Type();
            Assert.Equal(section, Section);
        }

        public void Dispose()
        {
            for (PlayerIndex pad = PlayerIndex.One; pad <= PlayerIndex.Four; pad++)
                Guide.SimulateSignOut(pad);
            Guide.SimulateTrialMode(true);
            if (Multiplayer.Active)
                Multiplayer.Dispose();
            Game.Dispose();
            try
            {
                Directory.Delete(Storage, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
