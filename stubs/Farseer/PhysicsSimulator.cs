// Stand-in for the Farseer 2 physics library: a small simulator with only the members the game
// calls. Bodies integrate drag and velocities; circle-approximated shapes collide, push
// each other apart and report it.
using System.Collections.Generic;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics
{
    /// <summary>
    /// Holds the bodies, shapes and controllers, and steps them.
    /// </summary>
    public class PhysicsSimulator
    {
        /// <summary>How much of the closing speed a contact gives back, 0..1.</summary>
        private const float RESTITUTION = 0.3f;
        private readonly List<Controllers.Controller> controllers = new List<Controllers.Controller>();
        private readonly List<Body> bodies = new List<Body>();
        private readonly List<Geom> geoms = new List<Geom>();

        /// <summary>Stepped by the engine only while enabled.</summary>
        public bool Enabled { get; set; } = true;

        internal List<Body> Bodies
        {
            get { return bodies; }
        }

        public void Add(Controllers.Controller controller)
        {
            controllers.Add(controller);
        }

        public void Add(Body body)
        {
            lock (bodies)
                bodies.Add(body);
        }

        public void Add(Geom geom)
        {
            lock (geoms)
                geoms.Add(geom);
        }

        public void Remove(Body body)
        {
            lock (bodies)
                bodies.Remove(body);
        }

        public void Remove(Geom geom)
        {
            lock (geoms)
                geoms.Remove(geom);
        }

        /// <summary>Removes everything that was added.</summary>
        public void Clear()
        {
            controllers.Clear();
            lock (bodies)
                bodies.Clear();
            lock (geoms)
                geoms.Clear();
        }

        /// <summary>Advances the simulation by dt seconds.</summary>
        public void Update(float dt)
        {
            foreach (Controllers.Controller controller in controllers.ToArray())
                if (controller.Enabled)
                    controller.Update(dt);
            Body[] moving;
            Geom[] shapes;
            lock (bodies)
                moving = bodies.ToArray();
            lock (geoms)
                shapes = geoms.ToArray();
            foreach (Body body in moving)
                body.Integrate(dt);
            for (int i = 0; i < shapes.Length; i++)
                for (int j = i + 1; j < shapes.Length; j++)
                    Collide(shapes[i], shapes[j]);
        }

        /// <summary>
        /// Pushes two shapes apart where their circles overlap, exchanges the closing speed along
        /// the contact normal and tells both shapes.
        /// </summary>
        private static void Collide(Geom a, Geom b)
        {
            Body bodyA = a.Body, bodyB = b.Body;
            float inverseMasses = bodyA.InverseMass + bodyB.InverseMass;
            if (bodyA == bodyB || !a.CollisionEnabled || !b.CollisionEnabled || inverseMasses == 0)
                return;
            for (int i = 0; i < a.CircleCount; i++)
            {
                for (int k = 0; k < b.CircleCount; k++)
                {
                    Vector2 centerA = a.Center(i), centerB = b.Center(k);
                    Vector2 delta = centerB - centerA;
                    float distance = delta.Length();
                    float overlap = a.Radius(i) + b.Radius(k) - distance;
                    if (overlap <= 0)
                        continue;
                    Vector2 normal = distance > 0.0001f ? delta / distance : Vector2.UnitX;
                    bodyA.Position -= normal * (overlap * bodyA.InverseMass / inverseMasses);
                    bodyB.Position += normal * (overlap * bodyB.InverseMass / inverseMasses);
                    float closing = Vector2.Dot(bodyB.LinearVelocity - bodyA.LinearVelocity, normal);
                    if (closing < 0)
                    {
                        float impulse = -(1 + RESTITUTION) * closing / inverseMasses;
                        bodyA.ApplyImpulse(-normal * impulse);
                        bodyB.ApplyImpulse(normal * impulse);
                    }
                    Vector2 point = centerA + normal * a.Radius(i);
                    a.Collided(b, point);
                    b.Collided(a, point);
                    return;
                }
            }
        }
    }
}

namespace FarseerGames.FarseerPhysics.Controllers
{
    /// <summary>Something the simulator updates each step.</summary>
    public abstract class Controller
    {
        public bool Enabled { get; set; }

        public abstract void Update(float dt);
    }

    /// <summary>
    /// Puts to sleep bodies that moved less than ActivationDistance for longer than MaxIdleTime
    /// (milliseconds); an impulse or a contact wakes them.
    /// </summary>
    public class InactivityController : Controller
    {
        private readonly PhysicsSimulator simulator;
        private readonly Dictionary<Body, Vector2> anchors = new Dictionary<Body, Vector2>();
        private readonly Dictionary<Body, float> idle = new Dictionary<Body, float>();

        public InactivityController(PhysicsSimulator simulator)
        {
            this.simulator = simulator;
        }

        public float ActivationDistance { get; set; }
        public float MaxIdleTime { get; set; }

        public override void Update(float dt)
        {
            Body[] bodies;
            lock (simulator.Bodies)
                bodies = simulator.Bodies.ToArray();
            foreach (Body body in bodies)
            {
                Vector2 anchor;
                if (!anchors.TryGetValue(body, out anchor) || Vector2.Distance(anchor, body.Position) > ActivationDistance)
                {
                    anchors[body] = body.Position;
                    idle[body] = 0;
                    continue;
                }
                idle[body] += dt * 1000;
                if (idle[body] > MaxIdleTime)
                {
                    body.Enabled = false;
                    body.LinearVelocity = Vector2.Zero;
                    body.AngularVelocity = 0;
                }
            }
        }
    }
}

namespace FarseerGames.FarseerPhysics.Collisions
{
    /// <summary>Narrow-phase collider settings.</summary>
    public static class DistanceGrid
    {
        public static float GridCellSizeAABBFactor = 0.04f;
    }
}
