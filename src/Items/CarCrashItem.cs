/*
 * Flashes a tinted, randomly sized ground-pieces quad over a car whenever that car collides. The
 * constructor subscribes to the car's OnCollision event. The handler only stamps the time and
 * raises a flag, and DoUpdate consumes that flag. For that one update it shows the mesh, aligned
 * to the car's rotation and position. Dispose detaches the handler.
 */
using Barrage;
using Barrage.Global;
using Barrage.Items;
using Barrage.Items._2D;
using Barrage.Meshes;
using Barrage.Textures;
using LittleRacers.Logic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LittleRacers.Items
{
    class CarCrashItem : Item
    {
        private const long CRASH_INTERVAL = 200;

        private Car car;
        public Car Car
        {
            get
            {
                return car;
            }
        }

        private FastRandom random = new FastRandom();
        private Sized2DRectangleMesh mesh;
        /// <summary>
        /// Raised by the collision handler and cleared by the next DoUpdate, so each accepted
        /// collision makes the mesh visible for exactly one update.
        /// </summary>
        private bool renderCrash = false;
        private long lastCrash = 0;

        public CarCrashItem(Car car)
        {
            car.OnCollision += OnCarCollision;
            this.car = car;
            mesh = new Sized2DRectangleMesh(Vector2.Zero, TextureManager.LoadTexture("Cars/Effects/GroundPieces"));
            addMesh(mesh);
        }

        private void OnCarCollision(Car car, Vector2 point)
        {
            // Collisions within 200 ms of the last accepted one are ignored, so there are at most
            // five flashes a second however many contacts occur.
            if (Timer.DefaultTimer.TotalTime > lastCrash + CRASH_INTERVAL)
            {
                lastCrash = Timer.DefaultTimer.TotalTime;
                renderCrash = true;
            }
        }

        protected override void DoUpdate()
        {
            // The flag is read and then reset. The flash ends on the following update unless
            // another collision is accepted in between.
            Visible = renderCrash;
            renderCrash = false;
            if (Visible)
            {
                // random.Next(2) returns 0 or 1, so the primary and secondary colors are each
                // picked about half the time, at alpha 0.8.
                Diffuse = new Color(random.Next(2) == 1 ? car.Selection.PrimaryColor : car.Selection.SecondaryColor, 0.8f);
                // NextDouble is in [0,1), so each axis scales to between 0.8 and 1.2 of the car
                // size; for example 0.5 gives exactly 1.0 times the car's width.
                mesh.Size = new Vector2(((float)random.NextDouble() * 0.4f + 0.8f) * Car.Size.X, ((float)random.NextDouble() * 0.4f + 0.8f) * Car.Size.Y);
                motion.Rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, car.Rotation);
                motion.Translation = new Vector3(car.Position, 0);
            }
            base.DoUpdate();
        }

        public override void Dispose()
        {
            if (car != null)
            {
                // Removing the handler stops the car from keeping this item alive through its
                // event and calling back into it after disposal.
                car.OnCollision -= OnCarCollision;
            }
            car = null;
            mesh = null;
            random = null;
            base.Dispose();
        }
    }
}
