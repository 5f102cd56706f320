// Stand-in for the Barrage engine's maths helpers.
using System;
using Microsoft.Xna.Framework;

namespace Barrage.Global
{
    /// <summary>
    /// Easing, interpolation and angle helpers.
    /// </summary>
    public static class GameMath
    {
        /// <summary>
        /// One frame's ease toward the target: the higher the factor, the slower.
        /// </summary>
        public static float Damping(float current, float target, float factor)
        {
            return current * factor + target * (1 - factor);
        }

        /// <summary>
        /// Eases toward the target independently of the frame rate: after one second only
        /// "factor" of the distance is left.
        /// </summary>
        public static float Damping(float current, float target, float factor, float elapsedSeconds)
        {
            return Damping(current, target, (float)Math.Pow(factor, elapsedSeconds));
        }

        public static Vector3 Damping(Vector3 current, Vector3 target, float factor, float elapsedSeconds)
        {
            return Vector3.Lerp(target, current, (float)Math.Pow(factor, elapsedSeconds));
        }

        /// <summary>Linear interpolation, with t clamped to 0..1.</summary>
        public static float Interpolate(float from, float to, float t)
        {
            return MathHelper.Lerp(from, to, MathHelper.Clamp(t, 0, 1));
        }

        public static float Clamp(float min, float max, float value)
        {
            return MathHelper.Clamp(value, min, max);
        }

        /// <summary>The angle of a vector from the X axis, in radians.</summary>
        public static float VectorAngle(Vector2 vector)
        {
            return (float)Math.Atan2(vector.Y, vector.X);
        }

        /// <summary>Hue, saturation and value, each 0..1, to a colour.</summary>
        public static Color HSVtoRGB(Vector3 hsv)
        {
            float h = (hsv.X - (float)Math.Floor(hsv.X)) * 6, s = hsv.Y, v = hsv.Z;
            int sector = (int)h;
            float f = h - sector, p = v * (1 - s), q = v * (1 - s * f), t = v * (1 - s * (1 - f));
            switch (sector)
            {
                case 0: return new Color(v, t, p);
                case 1: return new Color(q, v, p);
                case 2: return new Color(p, v, t);
                case 3: return new Color(p, q, v);
                case 4: return new Color(t, p, v);
                default: return new Color(v, p, q);
            }
        }
    }

    /// <summary>
    /// A quick random number source.
    /// </summary>
    public class FastRandom
    {
        private readonly Random random = new Random();

        public int Next(int maxExclusive)
        {
            return random.Next(maxExclusive);
        }

        public float NextFloat()
        {
            return (float)random.NextDouble();
        }

        public double NextDouble()
        {
            return random.NextDouble();
        }
    }
}
