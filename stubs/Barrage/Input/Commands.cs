// Stand-in for the Barrage engine's input devices: typed commands, one per line, from standard
// input or from tests, drive the pads and the keyboard (the README lists them).
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Barrage.Input
{
    /// <summary>
    /// The queue of typed commands; the engine applies it at the start of each frame.
    /// </summary>
    public static class Commands
    {
        private static readonly Dictionary<string, Buttons> buttons = new Dictionary<string, Buttons>
        {
            { "a", Buttons.A }, { "b", Buttons.B }, { "x", Buttons.X }, { "y", Buttons.Y },
            { "start", Buttons.Start }, { "back", Buttons.Back },
            { "lb", Buttons.LeftShoulder }, { "rb", Buttons.RightShoulder },
            { "ls", Buttons.LeftStick }, { "rs", Buttons.RightStick },
            { "up", Buttons.DPadUp }, { "down", Buttons.DPadDown },
            { "left", Buttons.DPadLeft }, { "right", Buttons.DPadRight },
        };

        private static readonly Queue<string> queue = new Queue<string>();
        private static Action release;
        private static long waitUntil;

        /// <summary>Whether commands are still waiting to be applied.</summary>
        public static bool Pending
        {
            get
            {
                lock (queue)
                    return queue.Count > 0 || release != null;
            }
        }

        /// <summary>Queues a command for the coming frames.</summary>
        public static void Enqueue(string line)
        {
            lock (queue)
                queue.Enqueue(line.Trim());
        }

        /// <summary>
        /// Applies the next command: a tap holds its key for one frame and releases it the next,
        /// and the queue waits while a tap is down or a wait runs.
        /// </summary>
        internal static void Apply(long now)
        {
            if (release != null)
            {
                release();
                release = null;
                return;
            }
            while (now >= waitUntil)
            {
                string line;
                lock (queue)
                {
                    if (queue.Count == 0)
                        return;
                    line = queue.Dequeue();
                }
                if (Run(line, now))
                    return;
            }
        }

        /// <summary>Runs one command; true when it used up this frame.</summary>
        private static bool Run(string line, long now)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return false;
            string verb = words[0].ToLowerInvariant();
            string argument = words.Length > 1 ? words[1] : "";
            try
            {
                switch (verb)
                {
                    case "wait":
                        waitUntil = now + long.Parse(argument);
                        return false;
                    case "connect":
                    case "disconnect":
                        Gamepad.Instance((PlayerIndex)(int.Parse(argument) - 1)).Connected = verb == "connect";
                        return false;
                    case "key":
                        Keys key = (Keys)Enum.Parse(typeof(Keys), argument, true);
                        Keyboard.Instance.Held.Add(key);
                        release = () => Keyboard.Instance.Held.Remove(key);
                        return true;
                    case "hold":
                        Set(argument, true);
                        return true;
                    case "release":
                        Set(argument, false);
                        return true;
                    default:
                        Set(verb, true);
                        release = () => Set(verb, false);
                        return true;
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.Error.WriteLine("unknown command: " + line);
                return false;
            }
        }

        /// <summary>Holds or releases a pad control named like "a", "2:lt" or "lstick-left".</summary>
        private static void Set(string name, bool down)
        {
            Gamepad pad = Gamepad.Instance(PlayerIndex.One);
            name = name.ToLowerInvariant();
            if (name.Length > 2 && name[1] == ':')
            {
                pad = Gamepad.Instance((PlayerIndex)(name[0] - '1'));
                name = name.Substring(2);
            }
            Buttons button;
            if (buttons.TryGetValue(name, out button))
            {
                pad.Held = down ? pad.Held | button : pad.Held & ~button;
            }
            else if (name == "lt" || name == "rt")
            {
                pad.HeldTriggers[name == "lt" ? 0 : 1] = down ? 1 : 0;
            }
            else if (name.StartsWith("lstick-") || name.StartsWith("rstick-"))
            {
                int stick = name[0] == 'l' ? 0 : 1;
                Vector2 direction;
                switch (name.Substring(7))
                {
                    case "left": direction = -Vector2.UnitX; break;
                    case "right": direction = Vector2.UnitX; break;
                    case "up": direction = Vector2.UnitY; break;
                    case "down": direction = -Vector2.UnitY; break;
                    default: throw new ArgumentException(name);
                }
                pad.HeldSticks[stick] = down ? direction : Vector2.Zero;
            }
            else
            {
                throw new ArgumentException(name);
            }
        }
    }
}
