// Stand-in for the Farseer 2 physics library: a rigid body.
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Dynamics
{
    /// <summary>
    /// A rigid body: position, rotation and their velocities; forces and impulses move it, drag
    /// slows it.
    /// </summary>
    public class Body
    {
        public Vector2 Position;
        public float Rotation;
        public Vector2 LinearVelocity;
        public float AngularVelocity;
        public float LinearDragCoefficient;
        public float RotationalDragCoefficient;
        /// <summary>A static body never moves and pushes others away.</summary>
        public bool IsStatic;
        /// <summary>A disabled (asleep) body does not move until something wakes it.</summary>
        public bool Enabled = true;
        public object Tag;

        private Vector2 force;

        public Body(float mass)
        {
            Mass = mass;
        }

        public float Mass { get; private set; }

        internal float InverseMass
        {
            get { return IsStatic ? 0 : 1 / Mass; }
        }

        public void ApplyForce(Vector2 amount)
        {
            force += amount;
            Enabled = true;
        }

        public void ApplyImpulse(Vector2 impulse)
        {
            LinearVelocity += impulse * InverseMass;
            Enabled = true;
        }

        /// <summary>Integrates forces, drag and velocities over dt seconds.</summary>
        internal void Integrate(float dt)
        {
            if (!IsStatic && Enabled)
            {
                LinearVelocity += force * (InverseMass * dt);
                LinearVelocity *= MathHelper.Clamp(1 - LinearDragCoefficient * dt, 0, 1);
                AngularVelocity *= MathHelper.Clamp(1 - RotationalDragCoefficient * dt, 0, 1);
                Position += LinearVelocity * dt;
                Rotation += AngularVelocity * dt;
            }
            force = Vector2.Zero;
        }
    }
}
