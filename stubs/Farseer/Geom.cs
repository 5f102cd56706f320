// Stand-in for the Farseer 2 physics library: a body's collision shape, approximated by circles.
using System.Collections.Generic;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Collisions
{
    /// <summary>Two shapes touch at that point; the shape gets the handler first.</summary>
    public delegate void CollisionEventHandler(Geom geometry1, Geom geometry2, Vector2 point);

    /// <summary>
    /// A collision shape on a body: circles at offsets in the body's frame.
    /// </summary>
    public class Geom
    {
        private readonly List<Vector2> centers = new List<Vector2>();
        private readonly List<float> radii = new List<float>();

        public Geom(Body body)
        {
            Body = body;
        }

        public Body Body { get; private set; }
        public bool CollisionEnabled = true;

        public event CollisionEventHandler OnCollision;

        /// <summary>Adds a circle at that offset from the body's centre.</summary>
        public void AddCircle(Vector2 offset, float radius)
        {
            centers.Add(offset);
            radii.Add(radius);
        }

        internal int CircleCount
        {
            get { return centers.Count; }
        }

        internal Vector2 Center(int i)
        {
            return Body.Position + Vector2.Transform(centers[i], Matrix.CreateRotationZ(Body.Rotation));
        }

        internal float Radius(int i)
        {
            return radii[i];
        }

        internal void Collided(Geom other, Vector2 point)
        {
            if (OnCollision != null)
                OnCollision(this, other, point);
        }
    }
}
