// Stand-in for the Farseer 2 physics library: a rigid body.
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Dynamics
{
    /// <summary>
    /// A rigid body: position, rotation and their velocities.
    /// </summary>
    public class Body
    {
        public Vector2 Position;
        public float Rotation;
        public Vector2 LinearVelocity;
    }
}
