// Stand-in for the Barrage engine's gamepad input: there are no pads here, so the pads' state is
// set by the typed commands (see Commands.cs) and sampled once a frame by the engine.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Barrage.Input
{
    public enum Stick { Left, Right }

    public enum StickDirection { Up, Down, Left, Right }

    public enum Trigger { Left, Right }

    /// <summary>
    /// The "any pad" forms that report the pad through a ref argument, which is left unchanged
    /// when no pad fired. They sit in a base class so they can overload the out forms.
    /// </summary>
    public class GamepadRefForms
    {
        public static bool AnyButtonPressed(Buttons button, ref PlayerIndex who)
        {
            PlayerIndex found;
            if (!Gamepad.AnyButtonPressed(button, out found))
                return false;
            who = found;
            return true;
        }

        public static bool AnyButtonReleased(Buttons button, ref PlayerIndex who)
        {
            PlayerIndex found;
            if (!Gamepad.AnyButtonReleased(button, out found))
                return false;
            who = found;
            return true;
        }
    }

    /// <summary>
    /// One pad's state this frame and the last; pressed and released are edges, status is held.
    /// </summary>
    public class Gamepad : GamepadRefForms
    {
        private const float StickThreshold = 0.5f;
        private static readonly Gamepad[] pads = { new Gamepad(true), new Gamepad(false), new Gamepad(false), new Gamepad(false) };

        /// <summary>State set by the commands, copied into the current state each frame.</summary>
        internal Buttons Held;
        internal Vector2[] HeldSticks = new Vector2[2];
        internal float[] HeldTriggers = new float[2];

        private Buttons current, previous;
        private Vector2[] sticks = new Vector2[2], previousSticks = new Vector2[2];
        private float[] triggers = new float[2];

        private Gamepad(bool connected)
        {
            Connected = connected;
        }

        public static Gamepad Instance(PlayerIndex index)
        {
            return pads[(int)index];
        }

        public bool Connected { get; internal set; }

        public static int ConnectedPads
        {
            get
            {
                int count = 0;
                foreach (Gamepad pad in pads)
                    if (pad.Connected)
                        count++;
                return count;
            }
        }

        /// <summary>Samples the held state into this frame's state.</summary>
        internal static void Sample()
        {
            foreach (Gamepad pad in pads)
            {
                pad.previous = pad.current;
                pad.current = pad.Connected ? pad.Held : 0;
                for (int i = 0; i < 2; i++)
                {
                    pad.previousSticks[i] = pad.sticks[i];
                    pad.sticks[i] = pad.Connected ? pad.HeldSticks[i] : Vector2.Zero;
                    pad.triggers[i] = pad.Connected ? pad.HeldTriggers[i] : 0;
                }
            }
        }

        public bool ButtonPressed(Buttons button)
        {
            return (current & button) == button && (previous & button) != button;
        }

        public bool ButtonReleased(Buttons button)
        {
            return (current & button) != button && (previous & button) == button;
        }

        public bool ButtonStatus(Buttons button)
        {
            return (current & button) == button;
        }

        public Vector2 StickPosition(Stick stick)
        {
            return sticks[(int)stick];
        }

        public float TriggerPosition(Trigger trigger)
        {
            return triggers[(int)trigger];
        }

        /// <summary>
        /// The stick crossed half way in that direction this frame; for the left stick the
        /// matching d-pad button counts too, as menus step with either.
        /// </summary>
        public bool StickPressed(Stick stick, StickDirection direction)
        {
            if (stick == Stick.Left && ButtonPressed(DPad(direction)))
                return true;
            return Past(sticks[(int)stick], direction) && !Past(previousSticks[(int)stick], direction);
        }

        private static Buttons DPad(StickDirection direction)
        {
            switch (direction)
            {
                case StickDirection.Up: return Buttons.DPadUp;
                case StickDirection.Down: return Buttons.DPadDown;
                case StickDirection.Left: return Buttons.DPadLeft;
                default: return Buttons.DPadRight;
            }
        }

        private static bool Past(Vector2 position, StickDirection direction)
        {
            switch (direction)
            {
                case StickDirection.Up: return position.Y > StickThreshold;
                case StickDirection.Down: return position.Y < -StickThreshold;
                case StickDirection.Left: return position.X < -StickThreshold;
                default: return position.X > StickThreshold;
            }
        }

        public static bool AnyButtonPressed(Buttons button)
        {
            PlayerIndex who;
            return AnyButtonPressed(button, out who);
        }

        public static bool AnyButtonPressed(Buttons button, out PlayerIndex who)
        {
            return Any(pad => pad.ButtonPressed(button), out who);
        }

        public static bool AnyButtonReleased()
        {
            PlayerIndex who;
            return Any(pad => pad.previous != 0 && (pad.previous & ~pad.current) != 0, out who);
        }

        public static bool AnyButtonReleased(Buttons button)
        {
            PlayerIndex who;
            return AnyButtonReleased(button, out who);
        }

        public static bool AnyButtonReleased(Buttons button, out PlayerIndex who)
        {
            return Any(pad => pad.ButtonReleased(button), out who);
        }

        public static bool AnyStickPressed(Stick stick, StickDirection direction)
        {
            PlayerIndex who;
            return Any(pad => pad.StickPressed(stick, direction), out who);
        }

        private static bool Any(System.Predicate<Gamepad> test, out PlayerIndex who)
        {
            for (int i = 0; i < pads.Length; i++)
            {
                if (pads[i].Connected && test(pads[i]))
                {
                    who = (PlayerIndex)i;
                    return true;
                }
            }
            who = PlayerIndex.One;
            return false;
        }
    }
}
