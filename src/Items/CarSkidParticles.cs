/*
 * Emits skid-mark particles from one corner of a car, switching emission to 60 only while the car
 * is enabled, skidding and above relative speed 0.25, the same threshold the skid sound uses, and
 * to 0 otherwise.
 */
using Barrage.Textures;
using Microsoft.Xna.Framework;
using Barrage.Items;
using LittleRacers.Logic;
using Barrage.Shaders;
using Barrage.Global;

namespace LittleRacers.Items
{
    class CarSkidParticles : ParticleEmitter
    {
        Car car;

        public CarSkidParticles(Car car, int skidIndex) :
            base(TextureManager.LoadTexture("Cars/Effects/Skid"), 150)
        {
            // Shader
            this.Mesh.Shader = ShaderManager.Shaders["Crash"];

            // skidIndex picks the corner: even indices sit at +0.4 × width, odd at −0.4; 0 and 1
            // sit at +0.4 × length, 2 and 3 at −0.4. So 0 → (+,+), 1 → (−,+), 2 → (+,−), 3 →
            // (−,−).
            motion.Translation = new Vector3(Car.Size.X * 0.40f * (skidIndex % 2 == 0 ? 1 : -1), Car.Size.Y * 0.40f * (skidIndex / 2 == 0 ? 1 : -1), 0);
            this.car = car;
            baseSpeed = new Vector3(0, 0, -1);
            gravity = new Vector3(0, 0, 0);
            lifespan = 0.6f;
            baseColor = new Vector3(0.4f);
            colorVariation = new Vector3(-1.8f);
            randomColor = new Vector3(0, 0, 0);
            randomSpeed = Vector3.Zero;
            randomOrigin = Vector3.Zero;
            randomSize = 0;
            baseSize = 2000;
            linearSizeVariation = 16000;
            WorldTransform = true;
        }

        protected override void DoUpdate()
        {
            birthRate = car.Enabled && car.IsSkidding && car.RelativeSpeed > 0.25f ? 60 : 0;
            base.DoUpdate();
        }
    }
}
