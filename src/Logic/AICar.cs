using System;
using Microsoft.Xna.Framework;

namespace LittleRacers.Logic
{
    /// <summary>
    /// A car driven by the AI along the racing line, the faster and the more precisely the harder
    /// its difficulty.
    /// </summary>
    public class AICar : Car
    {
        private readonly AIDifficulty difficulty;
        /// <summary>How far beside the racing line this driver keeps, in pixels.</summary>
        private readonly float offset;

        public AICar(AICarSelection selection, float offset)
            : base(selection)
        {
            difficulty = selection.Difficulty;
            this.offset = offset;
        }

        /// <summary>
        /// Steers toward a point of the line ahead, slowing down where the line turns sharply.
        /// </summary>
        protected override void ReadControls()
        {
            Track track = Race.Track;
            float lookAhead = 60 + RelativeSpeed * 60;
            Vector2 direction = track.DirectionAt(LineProgress + lookAhead);
            Vector2 target = track.PointAt(LineProgress + lookAhead) + new Vector2(-direction.Y, direction.X) * offset;
            Vector2 toTarget = target - Position;
            float angle = MathHelper.WrapAngle((float)Math.Atan2(toTarget.Y, toTarget.X) - Rotation);
            steer = MathHelper.Clamp(angle * 2, -1, 1);

            Vector2 farDirection = track.DirectionAt(LineProgress + lookAhead * 2);
            float bend = 1 - Vector2.Dot(direction, farDirection);
            float pace = 0.75f + 0.05f * (int)difficulty;
            throttle = pace * (1 - MathHelper.Clamp(bend * 2 + Math.Abs(angle) * 0.3f, 0, 0.5f));
            brake = 0;
        }
    }
}
