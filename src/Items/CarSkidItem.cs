/*
 * Draws one skid strip at a fixed corner offset of a car. Each update the strip's length follows
 * the car's speed over the last frame interval, and the strip is turned from the car's heading to
 * its direction of travel. It is tinted by the track surface under its world position with an
 * alpha of 75, and shown only while the car is enabled.
 */
using Barrage.Items._2D;
using Barrage.Meshes;
using Barrage.Items;
using LittleRacers.Logic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Barrage.Textures;
using Barrage.Shaders;
using Barrage.Meshes.Text;
using LittleRacers.Shaders;
using Microsoft.Xna.Framework.Audio;
using Barrage.Scenes;
using Barrage.Global;

namespace LittleRacers.Items
{
    class CarSkidItem : Barrage.Item
    {
        private Car car;

        private Sized2DRectangleMesh mesh;

        private Vector2 baseOffset;

        private bool isAI;

        public CarSkidItem(Car car, int skidIndex)
        {
            this.car = car;
            isAI = !(car is PlayerCar);
            // Even index puts the mark on +X and odd on -X; index 0 or 1 puts it on +Y and 2 or 3
            // on -Y, at 40% of the car size, like the skid particles.
            baseOffset = new Vector2(Car.Size.X * 0.40f * (skidIndex % 2 == 0 ? 1 : -1), Car.Size.Y * 0.40f * (skidIndex / 2 == 0 ? 1 : -1));
            mesh = new Sized2DRectangleMesh(Vector2.Zero, TextureManager.LoadTexture("Cars/Effects/Skid"));
            addMesh(mesh);
        }

        protected override void DoUpdate()
        {
            // Length is twice the distance covered in the last frame: speed 50 over 0.02 s gives
            // 2. Width stays 3.
            mesh.Size = new Vector2(2f * car.Body.LinearVelocity.Length() * 
                Timer.DefaultTimer.LastIntervalSeconds, 3f);

            motion.Translation = new Vector3(baseOffset + new Vector2(mesh.Size.X / 2f, 0f), 0f);

            // The car's rotation is undone first, then the velocity angle is applied, so the strip
            // points along the motion rather than the car's heading.
            motion.Rotation =
                Quaternion.CreateFromAxisAngle(Vector3.UnitZ, -car.Rotation);

            motion.Rotation *= Quaternion.CreateFromAxisAngle(Vector3.UnitZ,
                GameMath.VectorAngle(car.Body.LinearVelocity));

            Vector3 pos = motion.WorldTranslation;

            if (car.Race != null)
            {
                TrackSurfaceData data = car.Race.Track.GetSurfaceData(
                new Vector2(pos.X, pos.Y));

                Diffuse = new Color(data.SkidColor, (byte)75);
            }

            Visible = car.Enabled;

            base.DoUpdate();
        }
    }
}
