/*
 * Sets up three emitters that fire only in bursts, and fires them at the contact point when the
 * car hits something. InitParticles must run before OnCarCollision, which uses the emitters it
 * creates. Sparks and dust get fixed colours; pieces get the car's primary colour. Each effect
 * keeps its own last-fired time, so the three are limited separately.
 */
using Barrage.Global;
using Barrage.Items;
using Barrage.Shaders;
using Barrage.Textures;
using LittleRacers.Logic;
using Microsoft.Xna.Framework;

namespace LittleRacers.Nodes
{
    /// <summary>
    /// The crash effects of a car: sparks, dust and pieces thrown where it hits something.
    /// </summary>
    partial class CarNode
    {
        private void InitParticles()
        {
            crashEmitter = CreateCrashEmitter("Cars/Effects/Star", new Vector3(1f, 0.8f, 0.3f), 0.3f, 1500);
            crashDustEmitter = CreateCrashEmitter("Cars/Effects/Skid", new Vector3(0.6f, 0.55f, 0.45f), 0.8f, 6000);
            piecesEmitter = CreateCrashEmitter("Cars/Effects/GroundPieces", car.Selection.PrimaryColor.ToVector3(), 0.6f, 2500);
        }

        private ParticleEmitter CreateCrashEmitter(string texture, Vector3 color, float lifespan, float size)
        {
            ParticleEmitter emitter = new ParticleEmitter(TextureManager.LoadTexture(texture), 50);
            // A birth rate of zero means the emitter makes nothing on its own; particles appear
            // only through the Emit calls in OnCarCollision.
            emitter.birthRate = 0;
            emitter.baseSpeed = Vector3.Zero;
            emitter.gravity = Vector3.Zero;
            emitter.lifespan = lifespan;
            emitter.baseColor = color;
            // This colour change brings the colour to zero by the end of the lifespan; for sparks,
            // (1, 0.8, 0.3) over 0.3 gives about (-3.33, -2.67, -1).
            emitter.colorVariation = -color / lifespan;
            emitter.randomColor = Vector3.Zero;
            emitter.randomSpeed = new Vector3(80, 80, 0);
            emitter.randomOrigin = new Vector3(4, 4, 0);
            emitter.randomSize = size / 4;
            emitter.baseSize = size;
            emitter.linearSizeVariation = 0f;
            emitter.WorldTransform = true;
            emitter.Mesh.Shader = ShaderManager.Shaders["Crash"];
            addElement(emitter);
            return emitter;
        }

        /// <summary>
        /// Throws sparks, dust and pieces at the contact point, each no more often than its
        /// interval.
        /// </summary>
        private void OnCarCollision(Car c, Vector2 point)
        {
            long now = Timer.DefaultTimer.TotalTime;
            // The node turns with the car, so the world point is turned back into the car's frame.
            Vector2 local = Vector2.Transform(point - car.Position, Matrix.CreateRotationZ(-car.Rotation));
            if (now > lastCrashTime + CRASH_INTERVAL)
            {
                lastCrashTime = now;
                crashEmitter.Motion.Translation = new Vector3(local, 0);
                // Harder hits make more sparks: a relative speed of 0.5 gives 10 + 10 = 20.
                crashEmitter.Emit(10 + (int)(20 * c.RelativeSpeed));
            }
            if (now > lastCrashDustTime + CRASH_DUST_INTERVAL)
            {
                lastCrashDustTime = now;
                crashDustEmitter.Motion.Translation = new Vector3(local, 0);
                crashDustEmitter.Emit(5 + random.Next(5));
            }
            // Pieces need both their interval to have passed and a hit above 0.3 relative speed. A
            // slower hit leaves lastPiecesTime unchanged, so the next hard hit can throw pieces at
            // once.
            if (now > lastPiecesTime + PIECES_INTERVAL && c.RelativeSpeed > 0.3f)
            {
                lastPiecesTime = now;
                piecesEmitter.Motion.Translation = new Vector3(local, 0);
                piecesEmitter.Emit(1 + random.Next(3));
            }
        }
    }
}
