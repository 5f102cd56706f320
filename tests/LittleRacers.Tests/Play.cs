using System;
using System.Collections.Generic;
using System.IO;
using Barrage.Global;
using Barrage.Input;
using Barrage.Language;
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
                Engine.Frame();
        }

        /// <summary>Types the commands and runs frames until they are all applied.</summary>
        public void Type(params string[] commands)
        {
            foreach (string command in commands)
                Commands.Enqueue(command);
            for (int i = 0; i < 10000 && Commands.Pending; i++)
                Engine.Frame();
            Frames(2);
        }

        /// <summary>Runs frames until that section shows; fails after the given game time.</summary>
        public void Until(string section, int milliseconds = 20000)
        {
            for (int i = 0; i < milliseconds * 60 / 1000 && Section != section; i++)
                Engine.Frame();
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

        public void Dispose()
        {
            for (PlayerIndex pad = PlayerIndex.One; pad <= PlayerIndex.Four; pad++)
                Guide.SimulateSignOut(pad);
            Guide.SimulateTrialMode(true);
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
