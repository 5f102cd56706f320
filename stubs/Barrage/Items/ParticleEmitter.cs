// Stand-in for the Barrage engine: ParticleEmitter, an item emitting particles (settings kept, none emitted).
using Barrage.Meshes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Barrage.Items
{
    /// <summary>
    /// A particle emitter: holds its settings and a particle mesh; no particles are simulated.
    /// </summary>
    public class ParticleEmitter : Item
    {
        /// <summary>Particles emitted per second.</summary>
        public float birthRate;
        /// <summary>Life of a particle in seconds.</summary>
        public float lifespan;
        public Vector3 baseSpeed;
        public Vector3 gravity;
        public Vector3 baseColor;
        public Vector3 colorVariation;
        public Vector3 randomColor;
        public Vector3 randomSpeed;
        public Vector3 randomOrigin;
        public float randomSize;
        public float baseSize;
        public float linearSizeVariation;
        /// <summary>Whether particles stay where they were emitted in world space.</summary>
        public bool WorldTransform;
        /// <summary>Whether emission is spread along the emitter's movement.</summary>
        public bool MovingEmitter;

        /// <summary>An emitter of at most maxParticles particles with the given texture.</summary>
        public ParticleEmitter(Texture2D texture, int maxParticles)
        {
            addMesh(new ParticleMesh(texture, maxParticles, null));
        }

        /// <summary>Emits a burst of particles at once (none are simulated here).</summary>
        public void Emit(int count)
        {
        }
    }
}
