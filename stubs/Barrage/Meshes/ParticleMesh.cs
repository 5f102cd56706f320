// Stand-in for the Barrage engine: ParticleMesh, a buffer of point particles.
using Barrage.Global.Vertex;
using Barrage.Shaders;
using Microsoft.Xna.Framework.Graphics;

namespace Barrage.Meshes
{
    /// <summary>
    /// A fixed buffer of particles, of which the first ParticleNumber are drawn.
    /// </summary>
    public class ParticleMesh : Mesh
    {
        private readonly VertexPositionColorSize[] particleData;

        /// <summary>Creates a buffer of maxParticles particles.</summary>
        public ParticleMesh(Texture texture, int maxParticles, Shader shader)
        {
            particleData = new VertexPositionColorSize[maxParticles];
            FirstMaterial.Texture = texture;
            Shader = shader;
        }

        /// <summary>How many particles, from the start of ParticleData, are in use.</summary>
        public int ParticleNumber { get; set; }

        /// <summary>The particle buffer (an array, so elements can be changed in place).</summary>
        public VertexPositionColorSize[] ParticleData
        {
            get { return particleData; }
        }
    }
}
