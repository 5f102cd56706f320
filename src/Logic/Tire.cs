using Barrage.Global;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace LittleRacers.Logic
{
    /// <summary>
    /// A stack of tyres beside the track, which cars can push.
    /// </summary>
    public class Tire
    {
        private const float RADIUS = 12;
        private readonly Vector2 start;
        private Body body;

        public Tire(Vector2 position)
        {
            start = position;
        }

        public Vector2 Position
        {
            get { return body != null ? body.Position : start; }
        }

        /// <summary>Puts the tyres into the physics, where they started.</summary>
        internal void AddToPhysics()
        {
            body = new Body(4);
            body.Position = start;
            body.LinearDragCoefficient = 3;
            Geom geom = new Geom(body);
            geom.AddCircle(Vector2.Zero, RADIUS);
            Engine.Physics.Add(body);
            Engine.Physics.Add(geom);
        }
    }
}
