// Stand-in for the Barrage engine: a headless loop with no window, GPU, sound or pads. It runs
// the game's frames at 60 a second, fed by typed commands, and prints the screen as text.
using System;
using System.Diagnostics;
using System.Threading;
using Barrage.Input;
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;

namespace Barrage.Global
{
    /// <summary>Called when a storage device has been chosen.</summary>
    public delegate void StorageDeviceSelectedHandler(StorageDevice device, int who);

    /// <summary>
    /// The engine: holds the game, the physics and the content, and runs the frames.
    /// </summary>
    public class Engine
    {
        public const double FrameMilliseconds = 1000.0 / 60;

        private static StorageDeviceSelectedHandler storageHandlers;

        public Engine(int width, int height)
        {
            Instance = this;
            Screen.Reset();
            BackBufferWidth = width;
            BackBufferHeight = height;
            Physics = new PhysicsSimulator();
            ContentManager = new PlaceholderContentManager();
            Microsoft.Xna.Framework.GamerServices.Guide.PadConnected = index => Gamepad.Instance(index).Connected;
        }

        public static Engine Instance { get; private set; }
        public static Barrage.Game Game { get; private set; }
        public static PhysicsSimulator Physics { get; private set; }
        public static ContentManager ContentManager { get; private set; }
        public static int BackBufferWidth { get; private set; }
        public static int BackBufferHeight { get; private set; }
        public static Vector2 BackBufferSize { get { return new Vector2(BackBufferWidth, BackBufferHeight); } }
        public static StorageDevice GlobalStorageDevice { get; private set; }

        /// <summary>Physics steps run each frame.</summary>
        public int PhysicSimulationsPerLoop { get; set; } = 1;

        public static void RegisterStorageDeviceSelectedHandler(StorageDeviceSelectedHandler handler)
        {
            storageHandlers += handler;
        }

        public static void UnregisterStorageDeviceSelectedHandler(StorageDeviceSelectedHandler handler)
        {
            storageHandlers -= handler;
        }

        /// <summary>
        /// Picks the storage device at once (a folder here) and tells the registered handlers.
        /// </summary>
        public bool AskForStorageDevice()
        {
            GlobalStorageDevice = new StorageDevice();
            if (storageHandlers != null)
                storageHandlers(GlobalStorageDevice, 0);
            return true;
        }

        /// <summary>Sets the game and runs its InitGame, as Run does before the frames.</summary>
        public void Start(Barrage.Game game)
        {
            Game = game;
            game.InitGame();
        }

        /// <summary>
        /// Runs the game: InitGame, then frames paced at 60 a second of real time until the game
        /// has finished. Standard input is read as typed commands.
        /// </summary>
        public void Run(Barrage.Game game)
        {
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                    Commands.Enqueue(line);
            });
            reader.IsBackground = true;
            reader.Start();

            Start(game);
            Stopwatch clock = Stopwatch.StartNew();
            long frames = 0;
            while (!game.Finished)
            {
                Frame();
                frames++;
                double ahead = frames * FrameMilliseconds - clock.Elapsed.TotalMilliseconds;
                if (ahead > 0)
                    Thread.Sleep((int)ahead);
            }
            game.Dispose();
        }

        /// <summary>
        /// One frame: input, the game's loop, the physics steps, the render and the screen.
        /// </summary>
        public void Frame()
        {
            Commands.Apply(Timer.DefaultTimer.TotalTime);
            Gamepad.Sample();
            Keyboard.Instance.Sample();
            Timer.DefaultTimer.Advance(FrameMilliseconds);
            Game.MainLoop();
            if (Physics.Enabled)
                for (int i = 0; i < PhysicSimulationsPerLoop; i++)
                    Physics.Update((float)(FrameMilliseconds / 1000));
            Game.Render();
            GameSection section = Game.CurrentSection;
            Screen.EndFrame(section == null ? null : section.GetType().Name,
                section == null ? null : section.SelectedId, Timer.DefaultTimer.TotalTime);
        }

        /// <summary>Loading any asset gives a blank placeholder: no art ships.</summary>
        private class PlaceholderContentManager : ContentManager
        {
            public PlaceholderContentManager()
                : base(new GameServiceContainer(), System.IO.Path.Combine(AppContext.BaseDirectory, "Content"))
            {
            }

            public override T Load<T>(string assetName)
            {
                return default(T);
            }
        }
    }
}
