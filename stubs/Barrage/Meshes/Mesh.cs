// Stand-in for the Barrage engine: Mesh, the base of everything an item draws.
using System;
using Barrage.Shaders;

namespace Barrage.Meshes
{
    /// <summary>
    /// Something an item draws, with a shader and one material. Nothing is drawn here.
    /// </summary>
    public abstract class Mesh : IDisposable
    {
        private readonly Material material = new Material();

        /// <summary>The shader the mesh is drawn with (kept, not used).</summary>
        public Shader Shader { get; set; }

        /// <summary>The mesh's material.</summary>
        public Material FirstMaterial
        {
            get { return material; }
        }

        /// <summary>Called when the owning item renders; plain meshes show nothing.</summary>
        internal virtual void Render()
        {
        }

        /// <summary>Releases the mesh (nothing to release here).</summary>
        public virtual void Dispose()
        {
        }
    }
}
