// Stand-in for the Farseer 2 physics library: a rigid body.
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Dynamics
{
    /// <summary>
    /// A rigid body: position, rotation and their velocities; impulses move it, drag slows it.
    /// </summary>
    public class Body
    {
        public Vector2 Position;
        public float Rotation;
        public Vector2 LinearVelocity;
        public float AngularVelocity;
        public float LinearDragCoefficient;
        /// <summary>A disabled (asleep) body does not move until something wakes it.</summary>
        public bool Enabled = true;

        public Body(float mass)
        {
            Mass = mass;
        }

        public float Mass { get; private set; }

        internal float InverseMass
        {
            get { return 1 / Mass; }
        }

        public void ApplyImpulse(Vector2 impulse)
        {
            LinearVelocity += impulse * InverseMass;
            Enabled = true;
        }

        /// <summary>Integrates drag and velocities over dt seconds.</summary>
        internal void Integrate(float dt)
        {
            if (Enabled)
            {
                LinearVelocity *= MathHelper.Clamp(1 - LinearDragCoefficient * dt, 0, 1);
                Position += LinearVelocity * dt;
                Rotation += AngularVelocity * dt;
            }
        }
    }
}
